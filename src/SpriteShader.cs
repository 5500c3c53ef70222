using UnityEngine;

public class SpriteShader : MonoBehaviour
{
    public Material spriteMat;
    public string valName;

    // Start is called before the first frame update
    void Start()
    {
        // Reading .material gives this renderer its own material instance, so the texture set here
        // does not affect others.
        spriteMat = GetComponent<SpriteRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        // The sprite texture is pushed every frame so animated sprites keep the shader property in
        // step.
        spriteMat.SetTexture(valName, GetComponent<SpriteRenderer>().sprite.texture);
    }
}
