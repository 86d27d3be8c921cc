/*
 * Chooses between a mobile and a desktop set of GameObjects for the running platform. Awake
 * deactivates every configured object and adds the component to a static list, which OnDestroy
 * removes it from. Activating the chosen set is left to callers of GetPlatformMGFX. The choice is
 * made on the first request and cached, and an editor-only field can override it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dorlara {
    public class MGFXRoot : MonoBehaviour {
        enum MGFXType {
            Desktop, Mobile, None
        };
        /// <summary>
        /// Filled by the first GetPlatformMGFX call; later changes to editorOverride or to the
        /// serialized objects are not seen.
        /// </summary>
        GameObject[] platformMGFX = null;

        [SerializeField]
        GameObject mobile;
        [SerializeField]
        GameObject desktop;
        [SerializeField]
        GameObject[] mobileExtra;
        [SerializeField]
        GameObject[] desktopExtra;
        [SerializeField]
        MGFXType editorOverride = MGFXType.None;

        private static List<MGFXRoot> allRoots = new List<MGFXRoot>();
        /// <summary>
        /// Returns the live list, not a copy, so it changes as roots wake and are destroyed.
        /// </summary>
        public static ICollection<MGFXRoot> GetAllMGFXRoots() {
            return allRoots;
        }

        void Awake() {
            if(mobile != null) {
                mobile.SetActive(false);
            }
            if(desktop != null) {
                desktop.SetActive(false);
            }
            if(mobileExtra != null && mobileExtra.Length > 0) {
                for(int i = 0; i < mobileExtra.Length; ++i) {
                    mobileExtra[i].SetActive(false);
                }
            }
            if(desktopExtra != null && desktopExtra.Length > 0) {
                for(int i = 0; i < desktopExtra.Length; ++i) {
                    desktopExtra[i].SetActive(false);
                }
            }
            if(!allRoots.Contains(this))
                allRoots.Add(this);
        }

        void OnDestroy() {
            if(allRoots.Contains(this))
                allRoots.Remove(this);
        }
        
        /// <summary>
        /// In the editor, a Desktop or Mobile override decides. With None, and in built players,
        /// the runtime platform decides.
        /// </summary>
        public GameObject[] GetPlatformMGFX() {
            if(Application.isEditor && platformMGFX == null) {
                if(editorOverride == MGFXType.Desktop) {
                    platformMGFX = GetDesktop();
                } else if (editorOverride == MGFXType.Mobile) {
                    platformMGFX = GetMobile();
                } else {
                    platformMGFX = GetBasedOnPlatform();
                }
                return platformMGFX;
            } else {
                if(platformMGFX == null) {
                    platformMGFX = GetBasedOnPlatform();
                }
                return platformMGFX;
            }
        }

        GameObject[] GetBasedOnPlatform() {
            if (GetPlatformType() == MGFXType.Mobile) {
                return GetMobile();
            } else {
                return GetDesktop();
            }
        }

        /// <summary>
        /// Puts the main object first, then the extras in array order. A missing main object is
        /// left out, so the result can be empty.
        /// </summary>
        GameObject[] GetMobile() {
            List<GameObject> mgfx = new List<GameObject>();

            if(mobile != null) {
                mgfx.Add(mobile);
            }
            if(mobileExtra != null && mobileExtra.Length > 0) {
                mgfx.AddRange(mobileExtra);
            }
            return mgfx.ToArray();
        }

        GameObject[] GetDesktop() {
            List<GameObject> mgfx = new List<GameObject>();

            if(desktop != null) {
                mgfx.Add(desktop);
            }
            if(desktopExtra != null && desktopExtra.Length > 0) {
                mgfx.AddRange(desktopExtra);
            }
            return mgfx.ToArray();
        }

        /// <summary>
        /// Android, iPhone, BlackBerry 10, Windows Phone 8 and the Metro ARM, x64 and x86 players
        /// count as mobile. Every other platform, the editor included, counts as desktop.
        /// </summary>
        MGFXType GetPlatformType() {
            switch (Application.platform) {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.BB10Player:
            case RuntimePlatform.WP8Player:
            case RuntimePlatform.MetroPlayerARM:
            case RuntimePlatform.MetroPlayerX64:
            case RuntimePlatform.MetroPlayerX86:
                return MGFXType.Mobile;
            default:
                return MGFXType.Desktop;
            }
        }
    }
}
