/*
 * Sends Facebook app events for game milestones. Start subscribes handlers to events raised by the
 * serialized controllers, and each handler builds an optional parameter dictionary and calls
 * FB.LogAppEvent or FB.LogPurchase. The PlayerPrefs flag PlayerOver13 is read once in Start into
 * canLogEvents. The tutorial-complete, login, horse, level and purchase subscriptions are made
 * only when that flag is true, and several handlers test it again. The user-age and storyboard
 * subscriptions, and the one-time offer split, do not depend on it.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CalvaLio
{
    public class FacebookAppEventLogger : MonoBehaviour
    {
        [SerializeField]
        FacebookController fbController;
        [SerializeField]
        HabitatController stableController;
        [SerializeField]
        OversightModel oversightModel;
        [SerializeField]
        private IAPController iapController;
        [SerializeField]
        private StartGUICallerScript startGUICaller;
        [SerializeField]
        private TutorialEvent tutorialEvent;
        [SerializeField]
        private StoryBoardState storyBoard;

        /// <summary>
        /// Cached from oversightModel in Start only when logging is allowed; it must be set before
        /// InitializeCallbacks, which subscribes to its level changes only when it is not null.
        /// </summary>
        private PlayerXpBank playerXpBank;
        private bool canLogEvents = true;

        void Start()
        {
            canLogEvents = PlayerPrefsX.GetBool("PlayerOver13");
            
            // Gives each install one offer variant, once: the key is written the first time and
            // never cleared here, and only players below level 15 join the split. Random.Range
            // with int arguments excludes the maximum, so the stored value is 0 or 1.
            if (!ObscuredPrefs.HasKey("OfferTest") && oversightModel.PlayerXpBank.PlayerLevel < 15)
            {
                ObscuredPrefs.SetInt("OfferTest", UnityEngine.Random.Range(0, 2));
                LogOfferTest(ObscuredPrefs.GetInt("OfferTest"));
                Debug.Log("OfferTest set to: " + ObscuredPrefs.GetInt("OfferTest"));
            }

            // These two subscriptions sit outside the canLogEvents check, and their handlers do
            // not test the flag either.
            if (startGUICaller != null)
            {
                startGUICaller.PlayerPropertiesSet += LogNewUserAge;
            }
            if (storyBoard != null)
            {
                storyBoard.StoryboardStarted += LogStoryboardStarted;
            }
            if (canLogEvents)
            {
                if(oversightModel)
                {
                    playerXpBank = oversightModel.PlayerXpBank;
                }
                if(tutorialEvent)
                {
                    tutorialEvent.EventCompleted += LogTutorialComplete;
                }

                InitializeCallbacks();
            }
            
        }


        /// <summary>
        /// Subscribes the logging handlers to each controller that is present. A missing reference
        /// skips only its own subscriptions and makes the result false, but the remaining
        /// subscriptions are still made.
        /// </summary>
        private bool InitializeCallbacks()
        {
            bool allCallbacksInitialized = true;

            if (fbController)
            {
                fbController.LoginSuccessful += LogSuccessfulLoginEvent;
            }
            else
            {
                allCallbacksInitialized = false;
            }

            if (stableController)
            {
                stableController.OnWolfAdded += LogHorsePurchase;
                stableController.OnAddWolfTimerFinished += LogNumberOfHorsesOwned;
            }
            else
            {
                allCallbacksInitialized = false;
            }
            if(playerXpBank != null)
            {
                playerXpBank.PlayerLevelChanged += LogPlayerLevelUp;
            }
            else
            {
                allCallbacksInitialized = false;
            }
            if(iapController != null)
            {
                iapController.PurchaseSuccessful += LogProductPurchase;
            }
            else
            {
                allCallbacksInitialized = false;
            }
            if (tutorialEvent != null)
            {
                tutorialEvent.FrameStarted += LogTutorialFrameStart;
            }
            else
            {
                allCallbacksInitialized = false;
            }
            
            return allCallbacksInitialized;
        }
       

        private void LogTutorialCompletion(TutorialEvent tutorialEvent)
        {
            Dictionary<string, object> logData = new Dictionary<string, object>();
            logData["Tutorial Skipped"] = tutorialEvent.forceCompleted;
            logData["Last active frame"] = tutorialEvent.activeFrameName;
            FB.LogAppEvent("TutorialCompleted", 1f, logData);
        }
        /// <summary>
        /// Reads the skipped flag and last frame name from the serialized tutorialEvent, not from
        /// sender, once its EventCompleted fires.
        /// </summary>
        private void LogTutorialComplete(object sender, System.EventArgs e)
        {
            Dictionary<string, object> logData = new Dictionary<string, object>();
            logData["Tutorial Skipped"] = tutorialEvent.forceCompleted;
            logData["Last active frame"] = tutorialEvent.activeFrameName;
            FB.LogAppEvent("TutorialCompleted", 1f, logData);
        }
        public void LogNewUserAge(bool playerOver13)
        {
            if (playerOver13)
            {
                FB.LogAppEvent("PlayerOver13Created", 1f);
            }
        }
        /// <summary>
        /// Only 0 and 1 produce an event; any other value is ignored.
        /// </summary>
        public void LogOfferTest(int type)
        {
            if (type == 0)
            {
                FB.LogAppEvent("OfferTest0", 1f);
            }
            else if (type == 1)
            {
                FB.LogAppEvent("OfferTest1", 1f);
            }
        }
        public void LogStoryboardStarted()
        {
            FB.LogAppEvent("StoryBoardStartedAllAges", 1f);
        }
        public void LogTutorialFrameStart(string eventName, int frameIndex)
        {
            Dictionary<string, object> logData = new Dictionary<string, object>();
            logData["Tutorial Event Name"] = eventName;
            logData["Tutorial Frame Index"] = frameIndex;
            FB.LogAppEvent("TutorialFrameCompleted", 1f, logData);
        }
        /// <summary>
        /// Reports the store's localized price and ISO currency code, with the product id as an
        /// extra parameter. The price is a decimal narrowed to float, so a product at 0.99 USD logs
        /// 0.99f with currency USD.
        /// </summary>
        private void LogProductPurchase(Product product)
        {
            if (canLogEvents)
            {
                Dictionary<string, object> logData = new Dictionary<string, object>();
                logData["Product ID"] = product.definition.id;

                FB.LogPurchase((float)product.metadata.localizedPrice, product.metadata.isoCurrencyCode, logData);
            }
          
        }
        /// <summary>
        /// FacebookController raises LoginSuccessful before it sets HasLoggedInBefore. This handler
        /// therefore sees false on the first successful login and logs FBLogins once per install,
        /// while later logins find it true and log nothing.
        /// </summary>
        private void LogSuccessfulLoginEvent()
        {
            if(canLogEvents && !fbController.HasLoggedInBefore)
            {
                FB.LogAppEvent("FBLogins", 1f);
            }
            
            
        }
        private void LogHorsePurchase(object sender, IntIdEventArgs args)
        {
            if (canLogEvents)
            {
                CharacterData characterData = CharacterDataContainer.GetCharacterData(args.ID);
                Dictionary<string, object> logData = new Dictionary<string, object>();
                FB.LogAppEvent("Horse Purchase", 1f, logData);
            }
           
        }
        /// <summary>
        /// Runs when the add-wolf timer finishes and reports the current owned count as a
        /// parameter. The value to sum is null, so only the parameter carries the number.
        /// </summary>
        private void LogNumberOfHorsesOwned(object sender, System.EventArgs args)
        {
            if (canLogEvents)
            {
                Dictionary<string, object> logData = new Dictionary<string, object>();
                logData["numOfHorsesOwned"] = stableController.GetNumOwnedWolves();
                FB.LogAppEvent("HorsesOwned", null, logData);
            }
            
        }
        /// <summary>
        /// args.ID carries the new level. The event also records the gold and gem amounts and the
        /// habitat controller's owned count at the moment the level changes.
        /// </summary>
        private void LogPlayerLevelUp(object sender, IntIdEventArgs args)
        {
            if (canLogEvents)
            {
                Dictionary<string, object> logData = new Dictionary<string, object>();
                logData["NewPlayerLevel"] = args.ID;
                logData["Horseshoes"] = SupplyContainer.Instance.Gold.Amount;
                logData["Gems"] = SupplyContainer.Instance.Gems.Amount;
                logData["Horses"] = stableController.GetNumOwnedWolves();
                logData["Stables"] = stableController.GetNumOwnedWolves();
                FB.LogAppEvent("PlayerLevelUp", null, logData);
            }
        }
    }
}
