/*
 * Shows a task marker effect above an NPC's head; setting EffectId swaps the effect or removes it.
 */
using UnityEngine;

public class TaskNpcEffect : MonoBehaviour
{
    int effectId = 0;
    GameObject effect;

    public com.u3d.bases.display.BaseDisplay Display { get; set; }

    public int EffectId
    {
        get
        {
            return effectId;
        }
        set
        {
            if (effectId == value)
                return;

            // Without a BoxCollider in the children the value is not stored, so a later set tries
            // again.
            var collider = transform.GetComponentInChildren<BoxCollider>();
            if (collider == null)
                return;

            effectId = value;
            OnDestroy();

            if (effectId > 0)
            {
                Vector3 position = Vector3.zero;
                // Places the effect above the collider's top, scaled by the cloth: center.y 1,
                // size.y 2 and scale 1 give 2.5.
                position.y = (collider.center.y + collider.size.y * 0.5f) * Display.GoCloth.transform.localScale.y + 0.5f;

                com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect(effectId.ToString(), gameObject, position, true, null, EffectCreateCallback, true, false, true);
            }
        }
    }

    void EffectCreateCallback(GameObject effectObj)
    {
        // If this component was destroyed before the effect arrived, the new effect is hidden
        // rather than kept.
        if (this == null || gameObject == null)
        {
            effectObj.SetActive(false);
            return;
        }
        effect = effectObj;
    }

    private void OnDestroy()
    {
        if (effect != null)
        {
            effect.SetActive(false);
            effect = null;
        }
    }

}
