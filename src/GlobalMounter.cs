/*
 * Holds a UI camera reference, plus a scene path string for it.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 全局挂载器
/// </summary>
public class GlobalMounter : SingleFramework<GlobalMounter>
{
    const string UICameraPath = "/Root_UI/UI_NineCellCamera";
    public Camera UICamera;

}
