using UnityEngine;

namespace Scenes
{
    // The game's scenes, by the names Application.LoadLevel asks for.
    public static class GameScenes
    {
        public static void RegisterAll()
        {
            Engine.RegisterScene("Title", TitleScene.Build);
            Engine.RegisterScene("Gameplay", GameplayScene.Build);
        }
    }
}
