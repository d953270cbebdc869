/*
 * Applies a saved material set to a mesh renderer. Awake reads the index stored in PlayerPrefs
 * under a key built from id and applies it. SaveSkin only stores an index and does not apply it.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SkinModifier : MonoBehaviour
{
    [System.Serializable]
    public class MaterialSet
    {
        public Material[] Materials;
    }

    public string id;
    public MaterialSet[] Materials;
    public MeshRenderer Mesh;

    public void Awake()
    {
        int savedSkin = PlayerPrefs.GetInt("SkinModifier_" + id, 0);
        
        SetSkin(savedSkin);
    }

    public void SetSkin(int index)
    {
        // An index past the end leaves the current materials as they are.
        if (index >= Materials.Length)
        {
            return;
        }

        Mesh.materials = Materials[index].Materials;
    }

    public void SaveSkin(int index)
    {
        PlayerPrefs.SetInt("SkinModifier_" + id, index);
    }
}
