using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Makes the level's background texture, a blank placeholder.
    /// </summary>
    public class BackTextureManager : wqLocalSingletonBehaviour<BackTextureManager>
    {
        public Texture2D texture;

        public void StartCreatingTexture()
        {
            texture = new Texture2D(64, 64);
        }
    }
}
