/*
 * At start, groups every child mesh by its renderer's shared material, bakes each group into one
 * new child object, and disables the original renderers. ShowAnimation then swaps which set is
 * visible. Both renderer lists are filled only by CombineMesh, so calling ShowAnimation before
 * Start has nothing to toggle.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Merges child meshes into one object per material at start, keeping the originals hidden so they
/// can be shown again.
/// </summary>
public class CombineMeshs : MonoBehaviour
{
    //用于保存合并后的mesh
    private List<MeshRenderer> combinedRenders = new List<MeshRenderer>();
    //用于保存原始的mesh
    private List<MeshRenderer> originalRenders = new List<MeshRenderer>();

    void Start()
    {
        CombineMesh();
    }

    void CombineMesh()
    {

        // The key is the shared material asset, so renderers whose materials look the same but are
        // separate assets land in different groups.
        Dictionary<Material, List<MeshFilter>> filtersByMaterial = new Dictionary<Material, List<MeshFilter>>();
        // Covers this object's own MeshFilter and only active children; filters without a
        // MeshRenderer are skipped below.
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        for (int i = 0; i < filters.Length; i++)
        {
            MeshRenderer render = filters[i].GetComponent<MeshRenderer>();
            if (render == null)
            {
                continue;
            }
            Material material = render.sharedMaterial;
            if (!filtersByMaterial.ContainsKey(material))
            {
                filtersByMaterial.Add(material, new List<MeshFilter>());
            }
            filtersByMaterial[material].Add(filters[i]);
        }



        foreach (var material in filtersByMaterial.Keys)
        {

            GameObject go = new GameObject(material.name);

            // The new object is created at the world origin and keeps that world position when
            // parented, which matches vertices baked with each source's localToWorldMatrix.
            go.transform.parent = transform;
            CombineInstance[] combiners = new CombineInstance[filtersByMaterial[material].Count];
            MeshFilter filter = go.AddComponent<MeshFilter>();
            MeshRenderer render = go.AddComponent<MeshRenderer>();
            //添加已经合并好的组件
            combinedRenders.Add(render);
            for (int i = 0; i < filtersByMaterial[material].Count; i++)
            {
                MeshRenderer r = filtersByMaterial[material][i].transform.GetComponent<MeshRenderer>();
                // Every mesh in the group shares one material, so the first renderer's serves all.
                if (i == 0)
                {
                    render.material = r.material;
                }
                originalRenders.Add(r);
                combiners[i].mesh = filtersByMaterial[material][i].sharedMesh;
                combiners[i].transform = filtersByMaterial[material][i].transform.localToWorldMatrix;
                //隐藏原始的组件
                r.enabled = false;
            }
            // CombineMeshes merges into a single submesh by default, which suits one material per
            // group.
            filter.mesh = new Mesh();
            filter.mesh.CombineMeshes(combiners);
        }

    }

    /// <summary>
    /// True shows the original renderers and hides the merged ones; false restores the merged view.
    /// </summary>
    public void ShowAnimation(bool isShow)
    {
        for (int i = 0; i < combinedRenders.Count; i++)
        {
            combinedRenders[i].enabled = !isShow;
        }
        for (int i = 0; i < originalRenders.Count; i++)
        {
            originalRenders[i].enabled = isShow;
        }
    }
}
