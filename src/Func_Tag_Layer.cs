/*
 * Static helpers that set a tag or a layer on an object and, by default, on its direct children,
 * and that find objects by tag.
 */
using UnityEngine;
using System;

public class Func_Tag_Layer : MonoBehaviour
{
    //给物体添加指定Tag,isSetChildToo表示是否设置子物体一起
    public static void AddTag(GameObject obj, string tag, bool isSetChildToo = true)
    {
        // Only direct children are set, not deeper descendants. Any exception, including one from
        // an undefined tag or a null obj, is rethrown with the missing-tag prefix.
        try
        {
            if (isSetChildToo)//是否将子物体也一起设置
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    obj.transform.GetChild(i).tag = tag; //给子物体设置Tag
                }
            }
            obj.tag = tag;//设置物体Tag
        }
        catch (Exception e)
        {
            throw new Exception("指定的Tag不存在~___" + e.Message);
        }

    }
    //给物体添加指定Layer,isSetChildToo表示是否设置子物体一起
    public static void AddLayer(GameObject obj, string layerName, bool isSetChildToo = true)
    {
        try
        {
            // Setting layer -1 only logs an error, so an unknown name is refused here.
            if (LayerMask.NameToLayer(layerName) == -1)
            {
                // Caught by the catch below, so the final message is the prefix followed by the
                // layer name.
                throw new Exception(layerName);
            }
            if (isSetChildToo)//是否将子物体也一起设置
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    obj.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer(layerName);//给子物体设置Layer
                }
            }
            obj.layer = LayerMask.NameToLayer(layerName);//设置物体Layer
        }
        catch (Exception e)
        {
            throw new Exception("指定的Layer不存在~___" + e.Message);
        }
    }
    //从场景中寻找物体，利用tag
    public static GameObject[] getObjsFromTagName(string tagName)
    {
        // Unity returns only active objects and throws for a tag that is not defined.
        return GameObject.FindGameObjectsWithTag(tagName);
    }

    static bool isHasTag(string tag)
    {
        return false;
    }
    static bool isHasLayer(string layer)
    {
        return false;
    }

}
