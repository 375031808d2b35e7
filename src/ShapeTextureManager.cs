using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Gives random textures and never the same one twice in a row; it needs at least two textures.
/// </summary>
public class ShapeTextureManager : MonoBehaviour
{
    public List<Texture> textures;

    private Texture currentTexture;

    public Texture RandomTexture
    {
        get { return GetRandomTexture(currentTexture); }
    }

    Texture GetRandomTexture(Texture excludeTexture)
    {
        List<Texture> newTextures = textures.Where(c => c != excludeTexture).ToList();

        currentTexture = newTextures[Random.Range(0, newTextures.Count)];

        return currentTexture;
    }
}
