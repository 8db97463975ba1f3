using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace com.u3d.bases.display
{
    /// <summary>
    /// One thing that stands on the map or in a view: its vo, a base object placed at the vo's
    /// position, the model (cloth) loaded into it from the vo's urls, and the controller that the
    /// subclass's AddScript puts on the base object once the model is there.
    /// </summary>
    public class BaseDisplay : UnityEngine.Object
    {
        public DisplayVo Vo;
        public BaseControler Controller;
        public GameObject GoBase;
        public GameObject GoCloth;
        public GameObject GoMount;
        public GameObject GoWeapon;
        /// <summary>Cleared when the display leaves the map; a disposed display is never reused.</summary>
        public bool IsUsing = true;
        /// <summary>Follows the controller's object being enabled or disabled.</summary>
        public bool Enable = true;
        public bool NoBeFind;
        public bool cannotAutoPick;
        public bool cannotPick;
        public bool IsBorning;
        /// <summary>The wing's effect plays (it stops during some actions).</summary>
        public bool IsShowWingEffect = true;
        public int CurFaceDire = Directions.Right;
        public GameObject _footShadowGameObject;
        public SpriteRenderer _footShadowSpriteRender;
        public float _footShadowScaleX = 1f;
        public float _footShadowScaleY = 1f;
        protected string _modelUrl;
        protected string _modelMUrl;
        protected bool isSpirit;
        protected bool isSpiritWeapon;
        protected bool isCreatedModeSucced;

        protected virtual string SortingLayer { get { return "Default"; } }

        public int Type { get { return Vo == null ? 0 : Vo.Type; } }

        public string Key { get { return Vo.Key; } }

        /// <summary>The base object is there from the start (a caller may place it before SetVo).</summary>
        public BaseDisplay()
        {
            GoBase = new GameObject("BaseDisplay");
        }

        public DisplayVo GetVo()
        {
            return Vo;
        }

        public T GetMeVoByType<T>() where T : DisplayVo
        {
            return Vo as T;
        }

        /// <summary>
        /// Takes the vo, places the base object at its X (x) and Y (z), and loads its model; a
        /// second call (a change of figure) keeps the base object and replaces the model.
        /// </summary>
        public virtual void SetVo(DisplayVo vo)
        {
            Vo = vo;
            IsUsing = true;
            if (GoBase == null)
            {
                GoBase = new GameObject(vo.Key);
            }
            GoBase.name = vo.Key;
            GoBase.transform.position = new Vector3(vo.X, 0, vo.Y);
            CreateMode(vo.ClothUrl);
        }

        protected virtual void CreateMode(string url)
        {
            _modelUrl = url;
            _modelMUrl = Vo.Mapping;
            if (string.IsNullOrEmpty(url))
            {
                LoadModelCallBack(new GameObject("model"));
                return;
            }
            BatchLoader.LoadUnit(_modelUrl, _modelMUrl, LoadModelCallBack);
        }

        /// <summary>
        /// The model has loaded: it becomes the cloth under the base object, the scripts are
        /// added, then the weapon and the vo's callback. A model that arrives after Dispose is
        /// dropped.
        /// </summary>
        protected void LoadModelCallBack(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            if (GoBase == null)
            {
                Destroy(go);
                return;
            }
            if (GoCloth != null && GoCloth != go)
            {
                Destroy(GoCloth);
            }
            GoCloth = go;
            go.transform.parent = GoBase.transform;
            go.transform.localPosition = Vector3.zero;
            isCreatedModeSucced = true;
            AddScript(GoBase);
            MonsterDisplay monster = this as MonsterDisplay;
            if (monster != null)
            {
                // A monster's controllers come a frame at a time; the vo hears of the model once
                // they are all there (its callers reach the controller and take its AI off).
                CoroutineManager.StartCoroutine(CallBackAfter(monster.YieldAddScript(GoBase)));
            }
            CreateWeapon(Vo.weaponUrl, Vo.weaponEffectUrl);
            addOthersAfterLoadModel();
            if (Vo.ModelLoadCallBack != null && monster == null)
            {
                Vo.ModelLoadCallBack(this);
            }
        }

        private System.Collections.IEnumerator CallBackAfter(System.Collections.IEnumerator addScripts)
        {
            yield return addScripts;
            if (GoBase != null && Vo.ModelLoadCallBack != null)
            {
                Vo.ModelLoadCallBack(this);
            }
        }

        protected virtual void AddScript(GameObject go)
        {
            if (go.GetComponent<BaseControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
        }

        protected virtual void addOthersAfterLoadModel()
        {
            ShowFootShadow(true);
        }

        public virtual void CreateWeapon(string url, string effectUrl)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject weaponPrefab) =>
            {
                if (weaponPrefab == null || GoCloth == null)
                {
                    return;
                }
                if (GoWeapon != null)
                {
                    Destroy(GoWeapon);
                }
                GoWeapon = Instantiate(weaponPrefab) as GameObject;
                GoWeapon.transform.parent = GoCloth.transform;
                GoWeapon.transform.localPosition = Vector3.zero;
            });
        }

        /// <summary>Mounts (or, with id 0, dismounts) the display; the cloth rides on the mount's bone.</summary>
        public virtual void ChangeMount(uint mountId, byte grade = 0, uint effect = 0, uint ratio = 0)
        {
            Vo.MountGrade = grade;
            Vo.MountRatio = ratio;
            Vo.MountId = mountId;
            if (GoMount != null)
            {
                if (GoCloth != null)
                {
                    GoCloth.transform.parent = GoBase.transform;
                    SetStandClothGoPosition();
                }
                Destroy(GoMount);
                GoMount = null;
            }
            if (mountId == 0 || GoBase == null)
            {
                return;
            }
            BatchLoader.LoadUnit(Vo.mountUrl, Vo.mountMapping, (GameObject go) =>
            {
                if (go == null || GoBase == null || Vo.MountId != mountId)
                {
                    return;
                }
                GoMount = go;
                go.transform.parent = GoBase.transform;
                go.transform.localPosition = Vector3.zero;
                Transform bone = string.IsNullOrEmpty(Vo.mountBonePath) ? null : go.transform.Find(Vo.mountBonePath);
                if (bone != null && GoCloth != null)
                {
                    GoCloth.transform.parent = bone;
                    GoCloth.transform.localPosition = Vector3.zero;
                }
            });
        }

        public void SetStandClothGoPosition()
        {
            if (GoCloth != null && GoMount == null)
            {
                GoCloth.transform.localPosition = Vector3.zero;
            }
        }

        public void Pos(float x, float y, float z)
        {
            Vo.X = x;
            Vo.Y = z;
            if (GoBase != null)
            {
                GoBase.transform.position = new Vector3(x, y, z);
            }
        }

        public void Pos(float x, float z)
        {
            Pos(x, GoBase == null ? 0 : GoBase.transform.position.y, z);
        }

        /// <summary>Turns the display to face one of the eight Directions.</summary>
        public void ChangeDire(int dire)
        {
            CurFaceDire = dire;
            switch (dire)
            {
                case Directions.Top: ChangeAngle(0); break;
                case Directions.TopRight: ChangeAngle(45); break;
                case Directions.Right: ChangeAngle(90); break;
                case Directions.DownRight: ChangeAngle(135); break;
                case Directions.Down: ChangeAngle(180); break;
                case Directions.DownLeft: ChangeAngle(225); break;
                case Directions.Left: ChangeAngle(270); break;
                case Directions.TopLeft: ChangeAngle(315); break;
            }
        }

        public void ChangeAngle(float angle)
        {
            Vo.Face = angle;
            if (GoBase != null)
            {
                GoBase.transform.eulerAngles = new Vector3(0, angle, 0);
            }
        }

        public void setVisible(bool visible, bool withName = false)
        {
            if (GoCloth != null)
            {
                GoCloth.SetActive(visible);
            }
            ShowFootShadow(visible);
            if (withName && Controller != null && Controller.GoName != null)
            {
                Controller.SetGoNameVisible(visible);
            }
        }

        /// <summary>A role that is hidden by its state flag, or cannot be found, is not drawn.</summary>
        public virtual void CheckHide()
        {
            BaseRoleVo vo = Vo as BaseRoleVo;
            setVisible(!((vo != null && vo.isHide()) || NoBeFind));
        }

        public void ShowFootShadow(bool show)
        {
            if (_footShadowGameObject != null)
            {
                _footShadowGameObject.SetActive(show);
            }
        }

        public void ShowHideWeapon(bool show)
        {
            if (GoWeapon != null)
            {
                GoWeapon.SetActive(show);
            }
        }

        /// <summary>Flashes the model red for a moment when it is hit.</summary>
        public void StartShowModelBeAttackedEffect()
        {
            if (GoCloth == null)
            {
                return;
            }
            ModelEffectManager.ShowSpriteColorEffect(GoCloth, Color.red);
            vp_Timer.In(0.1f, () =>
            {
                if (GoCloth != null)
                {
                    ModelEffectManager.ShowSpriteColorEffect(GoCloth, Color.white);
                }
            });
        }

        public virtual void Dispose()
        {
            IsUsing = false;
            if (GoBase != null)
            {
                Destroy(GoBase);
            }
            GoBase = null;
            GoCloth = null;
            GoMount = null;
            GoWeapon = null;
            _footShadowGameObject = null;
            if (Controller != null)
            {
                Controller.DisposeHudView();
            }
            Controller = null;
        }
    }
}
