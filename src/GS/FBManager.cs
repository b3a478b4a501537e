using System;
using Facebook.Unity;

namespace GS {
    /// <summary>
    /// The game's side of Facebook: friends' faces.
    /// </summary>
    public class FBManager {
        static FBManager _instance;

        public static FBManager instance {
            get {
                if (_instance == null)
                    _instance = new FBManager();
                return _instance;
            }
        }

        /// <summary>
        /// Loads the friend's picture into the entry's face, then calls done.
        /// </summary>
        public void LoadFriendsAvatar(FacebookEntry entry, Action done) {
            FB.API("/" + entry.id + "/picture?type=square&width=128&height=128", HttpMethod.GET, result => {
                entry.face = result.Texture;
                done();
            });
        }
    }
}
