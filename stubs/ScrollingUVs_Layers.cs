//Stand-in for an outside script (not the asset itself): while enabled, it moves its renderer's material texture
//offset a little every frame. Compiled with the game's scripts.
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour
{
    //Offset added per second.
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);

    private void Update()
    {
        Material material = GetComponent<Renderer>().material;
        material.mainTextureOffset = material.mainTextureOffset + uvAnimationRate * Time.deltaTime;
    }
}
