/// <summary>
/// CRC32哈希算法（Crc32.NET）
/// </summary>
public class Crc32 : Force.Crc32.Crc32Algorithm
{
}
