using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

/// <summary>
/// Sits on a role's model beside its ActionMgr and receives the model's animation events for the
/// role's skill controller; it counts how many times the playing clip has looped.
/// </summary>
public class ActionEventController : MonoBehaviour
{
    public SkillController SkillController;
    /// <summary>Loops of the current clip so far; restarts when another clip plays.</summary>
    public int LoopNum;

    public BaseControler MeControler
    {
        get { return SkillController == null ? null : SkillController.MeController; }
    }

    public void InitLoopNum()
    {
        LoopNum = 0;
    }
}
