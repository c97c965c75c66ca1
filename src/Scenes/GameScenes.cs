/*
 * Maps five scene names to the static Build method that creates each scene's objects; Program
 * calls RegisterAll once, before Engine.LoadScene picks the first scene by name.
 */
using UnityEngine;

namespace Scenes
{
    // The game's scenes, by the names Application.LoadLevel asks for.
    public static class GameScenes
    {
        public static void RegisterAll()
        {
            Engine.RegisterScene("Title", TitleScene.Build);
            Engine.RegisterScene("Freeplay_BattlePrep", BattlePrepScene.Build);
            Engine.RegisterScene("Credits", CreditsScene.Build);
            Engine.RegisterScene("FreePlay_Selection", FreePlaySelectionScene.Build);
            Engine.RegisterScene("Gameplay", GameplayScene.Build);
        }
    }
}
