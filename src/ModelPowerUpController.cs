/*
 * Swaps the main texture on the renderer's first material. Awake caches that material, so it must
 * have run before ChangeTexturePowerUp is called.
 */
using UnityEngine;

public class ModelPowerUpController : MonoBehaviour {

    public MeshRenderer meshRender;
    public Texture[] texturePowerUp;

    private Material materialPowerup;

    private void Awake()
    {
        materialPowerup = meshRender.materials[0];
    }

    public void ChangeTexturePowerUp(int index)
    {
        // The index must be within texturePowerUp.
        materialPowerup.mainTexture = texturePowerUp[index];
    }
}
