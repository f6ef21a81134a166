// Stand-in for the Facebook SDK (Facebook.Unity): a local sign-in service with one stand-in user.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IAppInviteResult : IResult { }

    class Result : ILoginResult, IShareResult, IAppInviteResult
    {
        /// <summary>
        /// Error is always null and Cancelled always false in this stub; the Facebook SDK uses them
        /// to report a dialog that failed or was cancelled.
        /// </summary>
        public string Error => null;
        public bool Cancelled => false;
        public AccessToken AccessToken { get; set; }
        public string PostId { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        static int posts;

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Console.WriteLine("FB: logged out");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Signs in at once as one fixed user, with none of the login dialog that the Facebook
            // SDK shows.
            AccessToken t = new AccessToken { UserId = "100000000000001", TokenString = "STANDIN-TOKEN-100000000000001", Permissions = new List<string>(permissions) };
            AccessToken.CurrentAccessToken = t;
            Console.WriteLine("FB: logged in as stand-in user " + t.UserId);
            callback?.Invoke(new Result { AccessToken = t });
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("FB: shared link " + contentURL + " \"" + contentTitle + "\"");
            callback?.Invoke(new Result { PostId = AccessToken.CurrentAccessToken?.UserId + "_" + ++posts });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Console.WriteLine("FB: sent app invite " + appLinkUrl);
                callback?.Invoke(new Result());
            }
        }
    }
}
