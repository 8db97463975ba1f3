using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// Sits on the model and receives its animation events for the role's skill controller.
    /// </summary>
    public class ActionEventController : MonoBehaviour
    {
        public SkillController SkillController;
    }
}
