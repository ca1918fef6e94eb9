using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Merges child meshes into one object per shader at start, keeping the originals hidden so they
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

        Dictionary<Shader, List<MeshFilter>> combineInstances = new Dictionary<Shader, List<MeshFilter>>();
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        for (int i = 0; i < filters.Length; i++)
        {
            MeshRenderer render = filters[i].GetComponent<MeshRenderer>();
            // Filters without a renderer are left out and stay untouched.
            if (render == null)
            {
                continue;
            }
            Shader shader = render.material.shader;
            if (!combineInstances.ContainsKey(shader))
            {
                combineInstances.Add(shader, new List<MeshFilter>());
            }
            combineInstances[shader].Add(filters[i]);
        }



        foreach (var shader in combineInstances.Keys)
        {

            GameObject go = new GameObject(shader.name);

            go.transform.parent = transform;
            CombineInstance[] combiners = new CombineInstance[combineInstances[shader].Count];
            MeshFilter filter = go.AddComponent<MeshFilter>();
            MeshRenderer render = go.AddComponent<MeshRenderer>();
            //添加已经合并好的组件
            combinedRenders.Add(render);
            for (int i = 0; i < combineInstances[shader].Count; i++)
            {
                MeshRenderer r = combineInstances[shader][i].transform.GetComponent<MeshRenderer>();
                // Every mesh in the group is drawn with the first renderer's material.
                if (i == 0)
                {
                    render.material = r.material;
                }
                originalRenders.Add(r);
                combiners[i].mesh = combineInstances[shader][i].sharedMesh;
                // World matrices fit because the new object sits at world origin, which setting
                // parent keeps.
                combiners[i].transform = combineInstances[shader][i].transform.localToWorldMatrix;
                //隐藏原始的组件
                r.enabled = false;
            }
            filter.mesh = new Mesh();
            filter.mesh.CombineMeshes(combiners);
        }

    }

    public void ShowAnimation(bool isShow)
    {
        // true shows the originals and hides the merged meshes; false reverses it.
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
