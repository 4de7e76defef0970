/*
 * Reassigns the shader of every material under a GameObject, looking each up by its current name:
 * first in CustomShaders, then through Shader.Find. The four Set methods differ only in which
 * renderer type they collect. Each can also turn those renderers and the object on.
 */
using UnityEngine;

public class ShaderMounter : SingleFramework<ShaderMounter>
{

    /// <summary>
    /// Starts with two empty slots; every slot must hold a shader before a lookup, because reading
    /// name on an empty slot throws.
    /// </summary>
    public Shader[] CustomShaders = new Shader[2];


    /// <summary>
    /// Names match exactly and in array order, so the first shader with that name wins. Only when
    /// none matches is Shader.Find used, which returns null for an unknown name.
    /// </summary>
    public Shader _GetShaderWithName(string shaderName)
    {
        for (int i = 0; i < CustomShaders.Length; i++)
        {
            if (CustomShaders[i].name == shaderName)
            {
                return CustomShaders[i];
            }
        }
        return _GetShaderWithSystem(shaderName);
    }

    public Shader _GetShaderWithSystem(string shaderName)
    {
        return Shader.Find(shaderName);
    }

    /// <summary>
    /// 设置模型贴图
    /// </summary>
    /// <param name="clone_pet_object"></param>
    /// <param name="isSetObjActive"></param>
    public void SetSkinnedMeshRenderer(GameObject clone_pet_object, bool isSetObjActive)
    {
        // Passing true includes renderers on inactive children and on the root object itself.
        SkinnedMeshRenderer[] smr = clone_pet_object.transform.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        for (int i = 0; i < smr.Length; i++)
        {
            if (isSetObjActive)
            {
                smr[i].enabled = true;
                // The object is switched on inside the loop, so when no renderers are found it
                // stays as it was.
                clone_pet_object.SetActive(true);
            }
            // Reading materials gives this renderer its own material instances, so changing their
            // shader affects only this renderer and the array needs no reassignment.
            Material[] materials = smr[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                materials[j].shader = _GetShaderWithName(materials[j].shader.name);
            }
        }
    }

    /// <summary>
    /// 设置模型贴图
    /// </summary>
    /// <param name="clone_pet_object"></param>
    /// <param name="isSetObjActive"></param>
    public void SetMeshRenderer(GameObject clone_pet_object, bool isSetObjActive)
    {
        MeshRenderer[] smr = clone_pet_object.transform.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < smr.Length; i++)
        {
            if (isSetObjActive)
            {
                smr[i].enabled = true;
                clone_pet_object.SetActive(true);
            }
            Material[] materials = smr[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                materials[j].shader = _GetShaderWithName(materials[j].shader.name);
            }
        }
    }

    /// <summary>
    /// 设置模型贴图
    /// </summary>
    /// <param name="clone_pet_object"></param>
    /// <param name="isSetObjActive"></param>
    public void SetParticleSystemRenderer(GameObject clone_pet_object, bool isSetObjActive)
    {
        ParticleSystemRenderer[] smr = clone_pet_object.transform.GetComponentsInChildren<ParticleSystemRenderer>(true);
        for (int i = 0; i < smr.Length; i++)
        {
            if (isSetObjActive)
            {
                smr[i].enabled = true;
                clone_pet_object.SetActive(true);
            }
            Material[] materials = smr[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                materials[j].shader = _GetShaderWithName(materials[j].shader.name);
            }
        }
    }

    /// <summary>
    /// 设置模型贴图
    /// </summary>
    /// <param name="clone_pet_object"></param>
    /// <param name="isSetObjActive"></param>
    public void SetRenderer(GameObject clone_pet_object, bool isSetObjActive)
    {
        // Renderer is the base type of the ones the other three methods collect, so this method
        // handles all of them in one pass.
        Renderer[] smr = clone_pet_object.transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < smr.Length; i++)
        {
            if (isSetObjActive)
            {
                smr[i].enabled = true;
                clone_pet_object.SetActive(true);
            }
            Material[] materials = smr[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                materials[j].shader = _GetShaderWithName(materials[j].shader.name);
            }
        }
    }

   
}
