using UnityEngine;

namespace com.u3d.bases.controller
{
    public class ActionEventController : MonoBehaviour
    {
    }
}
