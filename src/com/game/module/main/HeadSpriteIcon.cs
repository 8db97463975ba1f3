/*
 * Shows a player's head, either as a downloaded avatar texture or as the default job sprite from
 * the CommonIcon atlas. SetInfo compares the given ETag with the one saved in PlayerPrefs: a match
 * loads the cached file, and a mismatch asks AppNet to download it. The finished download arrives
 * as a RoleMode UPDATE_AVATAR_IMAGE event, which OnImageUpdate turns into a file load. The
 * component owns the last texture it loaded and destroys it when replaced or destroyed.
 */
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using System.Collections;
using System;

namespace com.game.module.main
{
    public class HeadSpriteIcon : MonoBehaviour
    {
        private UISprite spr_img;
        private UITexture tex_img;
        private Texture2D loadedTex;
        public ulong roleID;
        public byte job;
        public string eTag;

        private bool isInit;

        /// <summary>
        /// The isInit guard lets SetInfo call Awake by hand, so components are found even when
        /// SetInfo runs before Unity's Awake, while Awake still runs only once.
        /// </summary>
        private void Awake()
        {
            if (isInit) return;
            isInit = true;

            spr_img = gameObject.GetComponent<UISprite>();
            tex_img = gameObject.GetComponent<UITexture>();
            tex_img.enabled = false;
        }

        public void SetInfo(ulong roleID, byte job, string EtagVal, bool delay = false)
        {
            // Skips all work when role, job and ETag are unchanged, avoiding repeated downloads on
            // refresh.
            if (this.roleID == roleID && this.job == job && this.eTag == EtagVal) return;

            Awake();
            this.roleID = roleID;
            this.job = job;

            // An inactive object cannot start the LoadTexture coroutine, so it falls back to the
            // default sprite; eTag is left unset here.
            if (String.IsNullOrEmpty(EtagVal) || !gameObject.activeInHierarchy)
            {
                ShowNormalAvatar();
            }
            else
            {
                this.eTag = EtagVal;

                // The cached ETag is stored per role under roleID + "AVATAR_ETAG".
                var oldEtagVal = PlayerPrefs.GetString(this.roleID + "AVATAR_ETAG");
                if (EtagVal == oldEtagVal)
                {
                    SetFilePath(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(this.roleID.ToString()));
                }
                else
                {
                    if (delay)
                    {
                        // The delayed request captures the roleID parameter, not the field, so it
                        // asks for the role given to this call.
                        vp_Timer.In(1f, () =>
                        {
                            AppNet.main.ReqDowloadAvatar(roleID.ToString());
                        });
                    }
                    else
                    {
                        AppNet.main.ReqDowloadAvatar(this.roleID.ToString());
                    }
                }
            }
            
        }

        public void SetFilePath(string url)
        {
            StartCoroutine(LoadTexture("file://" + url));
        }

        /// <summary>
        /// Loads the file through WWW; an error or missing texture falls back to the default
        /// sprite.
        /// </summary>
        IEnumerator LoadTexture(string url)
        {
            Debug.Log("头像 LoadTexture：" + url);
            WWW www = new WWW(url);
            yield return www;

            Texture2D tex = www.error == null ? www.texture : null;
            if (tex == null)
            {
                ShowNormalAvatar();
            }
            else
            {
                spr_img.enabled = false;
                tex_img.enabled = true;

                tex.filterMode = FilterMode.Bilinear;
                tex_img.mainTexture = tex;
                // Destroys the previous texture before keeping the new one so repeated avatar
                // loads do not pile up textures.
                if (loadedTex != null) Destroy(loadedTex);
                loadedTex = tex;
            }

            www.Dispose();

        }

        private void ShowNormalAvatar()
        {
            spr_img.enabled = true;
            tex_img.enabled = false;

            spr_img.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spr_img.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        /// <summary>
        /// Subscribed only while enabled, so hidden icons ignore avatar events.
        /// </summary>
        void OnEnable()
        {
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += OnImageUpdate;
        }
        void OnDisable()
        {
            Singleton<RoleMode>.Instance.dataUpdatedWithParam -= OnImageUpdate;
        }
        void OnDestroy()
        {
            if (loadedTex != null) Destroy(loadedTex);
        }

        /// <summary>
        /// param carries the role id as a string; it is parsed and compared so only the icon
        /// showing that role reacts. A delete event restores the default sprite.
        /// </summary>
        private void OnImageUpdate(object sender, int code, object param)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_IMAGE)
            {
                string roleID = (string)param;
                if (ulong.Parse(roleID) == this.roleID)
                {
                    SetFilePath(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(roleID));
                }
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_DELETE)
            {
                string roleID = (string)param;
                if (ulong.Parse(roleID) == this.roleID)
                {
                    ShowNormalAvatar();
                }
            }
        }
    }



}
