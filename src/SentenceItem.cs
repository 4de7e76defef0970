using UnityEngine;

/// <summary>
/// DialogRoleInfo fills sid, name and photo from the owning role, and posFlag when the sentence is
/// taken from it.
/// </summary>
public class SentenceItem
{
	/// <summary>
	/// 說出這句話的角色編號
	/// </summary>
	public int sid;			
	public string name;
	/// <summary>
	/// 大頭照圖片來源
	/// </summary>
	public Sprite photoImg;
	public string Sentence;
	public int posFlag;
	
	public SentenceItem()
	{}
}
