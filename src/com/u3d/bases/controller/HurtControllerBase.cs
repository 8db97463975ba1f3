/*
 * Has empty Start and Update, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class HurtControllerBase : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
