/*
 * Shows a loading bar while loading Player.I.NextScene asynchronously, with scene activation held
 * back. The bar first fills in 0.01 steps up to 0.9. Each step waits multiplier × 0.01 s, so for
 * "Game_temp" (which also starts BackTextureManager) 90 steps of 0.045 s take about 4 s; other
 * scenes take roughly one frame per step. After that, once the load reports 0.9, the bar is set
 * full and the scene is activated 0.2 s later.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Loader : MonoBehaviour
    {
        public Renderer progresRender;
        public tk2dUIProgressBar progress;

        IEnumerator Start()
        {
            System.GC.Collect();

            // The bar stays hidden until the first step has waited.
            progresRender.enabled = false;
            AsyncOperation async = Application.LoadLevelAsync(Player.I.NextScene);
            async.allowSceneActivation = false;

            float multiplier = 0.1f;
            if (Player.I.NextScene.Equals("Game_temp")) 
            {
                BackTextureManager.I.StartCreatingTexture();
                multiplier = 4.5f;
            }

            //работа с прогресс баром
            while (progress.Value < 0.9f) 
            {
                yield return new WaitForSeconds(multiplier * 0.01f);
                progresRender.enabled = true;
                progress.Value += 0.01f;
            }

            //ждем загрузки
            while (async.isDone == false)
            {
                // Unity's async progress stops at 0.9 while allowSceneActivation is false, so
                // reaching 0.9 means the load is finished apart from activation.
                if (async.progress >= 0.9f)
                {
                    progress.Value = 1;
                    yield return new WaitForSeconds(0.2f);
                    async.allowSceneActivation = true;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
}
