/*
 * Picks this renderer's main texture from VersionMgr.instance.allMotoTex using the number that
 * follows "Shader" in its material name.
 */
using UnityEngine;

public class MotoChangeTexture : MonoBehaviour
{
    void Start()
    {
        string materialName = renderer.material.name;
        int pos = materialName.IndexOf("Shader");
        // For example, "Shader12 (Instance)" gives "12" and texture index 11.
        string number = materialName.Substring(pos + 6).Split(' ')[0];
        int num = 1;
        if (!int.TryParse(number, out num))
        {
            // TryParse leaves 0 on failure, so this reset makes unparsable names use index 0.
            num = 1;
        }
        renderer.material.mainTexture = VersionMgr.instance.allMotoTex[num - 1];
    }
	// Update is called once per frame
	void Update () {
	
	}
}
