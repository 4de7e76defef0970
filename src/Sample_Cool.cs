/*
 * Loads every sprite in an asset bundle into the inherited dicSprites as one member of the
 * AsyncLoadManager batch. Init registers a CoroutineInfo with ID 202 and starts LoadAll. LoadAll
 * downloads the bundle from the StreamingAssets build path, loads its sprites asynchronously and
 * reports Over when it is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Sample_Cool : Sprites_Cool<Sample_Cool>
{
    public CoroutineInfo coroutineInfo;
    public override void Init()
    {
        coroutineInfo = new CoroutineInfo( 202);
        // StartCoroutine runs LoadAll only up to its first yield, so the coroutine field is set
        // before Over can be reported.
        coroutineInfo.coroutine = StartCoroutine(LoadAll());
    }
    IEnumerator LoadAll()
    {
        string Path = GeneralVariable.AssetBundlePath + "sprites/uis";
        WWW www = new WWW(Path);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            AssetBundleRequest assetBundleRequest = www.assetBundle.LoadAllAssetsAsync<Sprite>();
            yield return assetBundleRequest;

            try
            {
                if (assetBundleRequest.isDone)
                {
                    for (int i = 0; i < assetBundleRequest.allAssets.Length; i++)
                    {
                        // Each ID is the sprite's position in the bundle's asset array, and each
                        // name is its dictionary key.
                        int sprite_ID = i;
                        string sprite_Name = assetBundleRequest.allAssets[i].name;
                        Sprite sprite = assetBundleRequest.allAssets[i] as Sprite;
                        _Sprite newSP = new _Sprite(sprite_ID, sprite_Name, sprite);
                        dicSprites.Add(sprite_Name, newSP);
                    }
                    coroutineInfo.coroutineState = CoroutineState.Over;
                }
            }
            catch (Exception e)
            {
                // On any failure, such as a duplicate sprite name, Over is never set, so this
                // loader never completes the batch.
                SingleFrameworkWithPrefab<ShowTip>.Instance.ShowPanelMessage("error:" + e.Message, null, "提示信息", "朕知道了");
            }
        }
        else
        {
            // A download error is shown, and the batch goes on without these sprites.
            SingleFrameworkWithPrefab<ShowTip>.Instance.ShowPanelMessage("error:" + www.error, null, "提示信息", "朕知道了");
            coroutineInfo.coroutineState = CoroutineState.Over;
        }
        // Reached on every path, including after the catch.
        www.Dispose();
    }
}
