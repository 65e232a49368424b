/*
 * Wraps the Facebook SDK for login, feed and link sharing and screenshot upload, and reports
 * progress through events. Each public action raises FacebookActivityStarted and the SDK callbacks
 * raise FacebookActivityEnded, so listeners can bracket a Facebook round trip; LoginSuccessful and
 * the share events report outcomes. Login and screenshot sharing are refused when the PlayerOver13
 * flag is not set. The promotional, level-up and screenshot shares start a login instead of
 * sharing when no session exists. Whether the user has ever logged in is kept in ObscuredPrefs and
 * exposed as HasLoggedInBefore.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
namespace CalvaLio
{
    public class FacebookController : MonoBehaviour
    {
        public delegate void OnShareComplete();

        public delegate void OnLoginSuccessful();
        public delegate void OnFacebookActivityStarted();
        public delegate void OnFacebookActivityEnded();
        public delegate void OnPromotionalLinkPostSuccessful();

        public event OnShareComplete ScreenshotShareComplete;

        public event OnPromotionalLinkPostSuccessful PromotionalLinkPostSuccessful;

        public event OnLoginSuccessful LoginSuccessful;

        /// <summary>
        /// Loaded in Awake, then set to true and saved after the first successful login;
        /// AuthCallback changes it only after raising LoginSuccessful.
        /// </summary>
        private bool hasLoggedInBefore;
        private ScreenshotTaker screenshotTaker;
        private OversightModel oversightModel;
        /// <summary>
        /// Read permissions requested by the first step of FBLogin.
        /// </summary>
        private List<string> perms = new List<string> { "public_profile", "email", "user_friends" };
        private Texture2D lastResponseTexture;
        private string lastResponse = string.Empty;
        /// <summary>
        /// Read only by ShareScreenshotCallback, where a value containing /picture selects the
        /// texture branch.
        /// </summary>
        private string ApiQuery = string.Empty;

        public bool HasLoggedInBefore
        {
            get { return hasLoggedInBefore; }
        }
        public event OnFacebookActivityStarted FacebookActivityStarted;
        public event OnFacebookActivityEnded FacebookActivityEnded;
        /// <summary>
        /// Initializes the SDK once; if it is already initialized, it only records an app
        /// activation. The screenshot taker must be on the same GameObject.
        /// </summary>
        void Awake()
        {
            if (!FB.IsInitialized)
            {
                FB.Init(InitCallback, OnHideUnity);
            }
            else
            {
                FB.ActivateApp();
            }
            screenshotTaker = GetComponent<ScreenshotTaker>();
            oversightModel = FindObjectOfType<OversightModel>();
            hasLoggedInBefore = ObscuredPrefs.GetBool("hasLoggedInBefore");
        }
        private void InitCallback()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
        }
        /// <summary>
        /// Called by the SDK when its UI hides or shows the game; a time scale of 0 pauses
        /// time-driven gameplay until the game is shown again.
        /// </summary>
        private void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        /// <summary>
        /// Final step of every login attempt. LoginSuccessful fires before hasLoggedInBefore is
        /// set, so handlers on the first login still read false. FacebookActivityEnded fires
        /// whether the login succeeded or not.
        /// </summary>
        private void AuthCallback(ILoginResult result)
        {
            if (FB.IsLoggedIn)
            {
                if (LoginSuccessful != null)
                {
                    LoginSuccessful();
                }
                if (!hasLoggedInBefore)
                {
                    hasLoggedInBefore = true;
                    ObscuredPrefs.SetBool("hasLoggedInBefore", true);
                }
            }
            if (FacebookActivityEnded != null)
            {
                FacebookActivityEnded();
            }
        }
        public void FBLogin()
        {
            bool playerOver13 = PlayerPrefsX.GetBool("PlayerOver13", false);
            if (!playerOver13)
            {
                // Don't allow under 13's to log into facebook
                oversightModel.ShowInfo("This function is not available for under thirteens.");
                return;
            }
            // The publish login is requested once the read login has succeeded, so the two never
            // run together and AuthCallback answers once. The started event fires after the read
            // request.
            List<string> newPerms = new List<string>();
            newPerms.Add("publish_actions");
            // If the read login fails or is cancelled, its result goes straight to AuthCallback,
            // which skips the success path but still ends the activity.
            FB.LogInWithReadPermissions(perms, readResult =>
            {
                if (FB.IsLoggedIn)
                {
                    FB.LogInWithPublishPermissions(newPerms, AuthCallback);
                }
                else
                {
                    AuthCallback(readResult);
                }
            });
            if (FacebookActivityStarted != null)
            {
                FacebookActivityStarted();
            }
        }
        /// <summary>
        /// Shares a fixed promotional link and text through the feed dialog, and FeedCallback ends
        /// the activity. Unlike the other share actions, it checks neither the login state nor the
        /// age flag first.
        /// </summary>
        public void SharePost()
        {
            if (FacebookActivityStarted != null)
            {
                FacebookActivityStarted();
            }
            FB.FeedShare(
                               string.Empty,
                               new Uri("http://www.game.example/"),
                               "A new Game for Horse Lovers!",
                               "Join thousands of wild horses already playing!",
                               "Download it Free for iOS and Android",
                               null,
                               string.Empty,
                               FeedCallback
                           );
        }
        public void PostPromotionalLink()
        {
            // If the user is not logged in, it only logs in (a login brackets its own activity).
            // The user has to call again to post.
            if (!FB.IsLoggedIn)
            {
                FBLogin();
            }
            else
            {
                if (FacebookActivityStarted != null)
                {
                    FacebookActivityStarted();
                }
                FB.ShareLink(
                            new Uri("http://calvalio.com/"),
                            "I love Wolf Evolution!",
                            string.Empty,
                            new Uri("http://i.imgur.com/UI9N8BU.png"),
                            PromotionalPostCallback
                            );
            }
        }
        void PromotionalPostCallback(IShareResult result)
        {
            // The activity ends whatever the outcome; only a post that went through is announced.
            if (result.Error == null && !result.Cancelled)
            {
                if (PromotionalLinkPostSuccessful != null)
                {
                    PromotionalLinkPostSuccessful();
                }
            }
            if (FacebookActivityEnded != null)
            {
                FacebookActivityEnded();
            }
        }
        public void ShareLevelUp()
        {
            // A login, refused or not, brackets its own activity.
            if (!FB.IsLoggedIn)
            {
                FBLogin();
            }
            else
            {
                if (FacebookActivityStarted != null)
                {
                    FacebookActivityStarted();
                }
                SharePlayerLevelUpPost();
            }
        }
        /// <summary>
        /// Picks the image for the current player level by indexing imageUrls directly, so a level
        /// past the last entry throws. An entry that is not a well-formed absolute URI, such as the
        /// placeholder at index 0, shares nothing. FacebookActivityEnded fires in either case.
        /// </summary>
        void SharePlayerLevelUpPost()
        {
            if (FacebookActivityStarted != null)
            {
                FacebookActivityStarted();
            }
            int playerLevel = oversightModel.PlayerXpBank.PlayerLevel;
            string imageName = new LevelUpImageURLDatabase().imageUrls[playerLevel];
           
            if (Uri.IsWellFormedUriString(imageName, UriKind.Absolute))
            {
                FB.FeedShare(
                string.Empty,
                null,
                string.Empty,
                string.Empty,
                string.Empty,
                new Uri(imageName),
                string.Empty,
                FeedCallback
            );
            }
            
            if (FacebookActivityEnded != null)
            {
                FacebookActivityEnded();
            }
        }

        /// <summary>
        /// A share that was neither cancelled nor failed sets DidFB to 1. PlayerPrefs.GetInt
        /// returns 0 for a missing key, so the first success writes the flag and later successes
        /// leave it unchanged. The activity ends on every outcome.
        /// </summary>
        void FeedCallback(IShareResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            { }
            else
            {
                // The share succeeded, whether or not it returned a PostId.
                if (PlayerPrefs.GetInt("DidFB") == 0)
                {
                    PlayerPrefs.SetInt("DidFB", 1);
                }
            }
            if (FacebookActivityEnded != null)
            {
                FacebookActivityEnded();
            }
        }
        public void ShareScreenshot()
        {
            bool playerOver13 = PlayerPrefsX.GetBool("PlayerOver13", false);
            if (!playerOver13)
            {
                // Don't allow under 13's to share posts to fb
                oversightModel.ShowInfo("This function is not available for under thirteens.");
                return;
            }
            if (FacebookActivityStarted != null)
            {
                FacebookActivityStarted();
            }
            // If the user is not logged in, it only logs in and no screenshot is taken. Either
            // way a callback ends the activity once the work is done.
            if (FB.IsLoggedIn)
            {
                screenshotTaker.TakeScreenshot(OnScreenshotTaken);
            }
            else
            {
                FBLogin();
            }
        }
        /// <summary>
        /// Encodes the captured texture as a quality-100 JPEG and uploads it to the user's photos
        /// through the Graph API. no_story asks Facebook not to create a feed story for the upload,
        /// because a feed share follows in the callback. The handler then removes itself from
        /// ScreenshotTaken so that later screenshots do not start another upload.
        /// </summary>
        private void OnScreenshotTaken(Texture2D screenshot)
        {
            byte[] bytes = screenshot.EncodeToJPG(100);

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", bytes, "Screenshot.png");
            wwwForm.AddField("no_story", "true");

            FB.API("me/photos", HttpMethod.POST, ShareScreenshotCallback, wwwForm);

            screenshotTaker.ScreenshotTaken -= OnScreenshotTaken;
        }
        /// <summary>
        /// On success, the Graph response's id is the uploaded photo's id. It builds the photo page
        /// address passed to a feed share, and ScreenshotShareCallback handles that dialog's
        /// result. Errors are recorded in lastResponse, and ScreenshotShareComplete fires on every
        /// outcome.
        /// </summary>
        private void ShareScreenshotCallback(IGraphResult result)
        {
            lastResponseTexture = null;
            if (result.Error != null)
            {
                lastResponse = "Error Response:\n" + result.Error;
            }
            else if (!ApiQuery.Contains("/picture"))
            {
                lastResponse = "Success Response:\n" + result.ToString();
                string photoId = (string)result.ResultDictionary["id"];
                FB.FeedShare(
                string.Empty,
                null,
                "Horse Paradise",
                "The greatest horse game ever",
                string.Empty,
                new Uri("https://www.facebook.com/photo.php?fbid=" + photoId),
                string.Empty,
                ScreenshotShareCallback
            );
            }
            else
            {
                lastResponseTexture = result.Texture;
                lastResponse = "Success Response:\n";
            }
            if (ScreenshotShareComplete != null)
            {
                ScreenshotShareComplete();
            }
            if (FacebookActivityEnded != null)
            {
                FacebookActivityEnded();
            }
        }
        /// <summary>
        /// Only ends the activity; the result of the screenshot feed share is not inspected.
        /// </summary>
        void ScreenshotShareCallback(IResult result)
        {
            if (FacebookActivityEnded != null)
            {
                FacebookActivityEnded();
            }
        }

    }
}
