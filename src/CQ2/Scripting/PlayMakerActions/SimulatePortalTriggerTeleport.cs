/*
 * PlayMaker action that runs a portal trigger's teleport from a script. Awake caches the game
 * state, framework, config and audio contexts, and OnEnter runs DoTeleport and finishes at once.
 * An entry portal records the entry and exit portal IDs and pushes the destination scene. An exit
 * portal sets the exit portal ID, clears the entry and pops back. Both paths stop the music and
 * play the cave transition sound.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest-Technical")]
    public class SimulatePortalTriggerTeleport : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(PortalTrigger))]
        public FsmObject portalTriggerObject;

        private PortalTrigger portalTrigger => portalTriggerObject.RawValue as PortalTrigger;

        /// <summary>
        /// Filled in Awake; DoTeleport relies on Awake having run before OnEnter.
        /// </summary>
        private GameStateContext gameStateContext;
        private FrameworkContext frameworkContext;
        private ConfigContext configContext;
        private AudioContext audioContext;
        
        public override void Awake()
        {
            gameStateContext = Contexts.sharedInstance.gameState;
            frameworkContext = Contexts.sharedInstance.framework;
            configContext = Contexts.sharedInstance.config;
            audioContext = Contexts.sharedInstance.audio;
        }
        
        public override void OnEnter()
        {
            DoTeleport();
            Finish();
        }
        
        private void DoTeleport()
        {
            if (portalTrigger.isExitPortal)
            {
                // An exit portal either sends the player back out at the entry portal stored by an
                // earlier entry teleport, or at its own fixed destination.
                if (portalTrigger.useEntryPortalForExit)
                {
                    gameStateContext.ReplaceExitPortal(gameStateContext.entryPortal.portalID);
                } 
                else
                {
                    gameStateContext.ReplaceExitPortal(portalTrigger.destinationPortalID);
                }

                // The stored entry is cleared once used, and the pop uses the dungeon camera
                // transition from config.
                gameStateContext.RemoveEntryPortal();
                
                frameworkContext.CreateSceneCommand(SceneCommand.Pop, null, configContext.gameConfig.value.cameraTransitions.dungeon);
            }
            else
            {
                // On entry, the portal is marked obtained and the game saved before the entry and
                // exit portals are recorded and the destination pushed.
                gameStateContext.GetEntityWithPortalID(portalTrigger.portalID).isObtained = true;
                Contexts.sharedInstance.gameState.SaveGame(false, null);
                
                gameStateContext.ReplaceEntryPortal(portalTrigger.portalID);
                gameStateContext.ReplaceExitPortal(portalTrigger.destinationPortalID);

                frameworkContext.CreateSceneCommand(SceneCommand.Push, portalTrigger.destinationScene, configContext.gameConfig.value.cameraTransitions.dungeon);
            }
            
            audioContext.StopBGM(0.5f);
            audioContext.CreateSFX(configContext.gameConfig.value.sounds.caveTransition);
        }
    }
}
