// Stand-in for the store's rating prompt: prints that it was asked for.
using UnityEngine;

public class Rateing
{
    public static Rateing Instance = new Rateing();

    public void showRate()
    {
        Debug.Log("[rating] prompt");
    }
}
