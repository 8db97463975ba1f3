/*
 * A display type that adds nothing to BaseDisplay except a public copyGroupId field.
 */
using com.u3d.bases.controller;
using com.u3d.bases.display.vo;

namespace com.u3d.bases.display.effect
{
    public class CopyPointDisplay : BaseDisplay
    {
        public int copyGroupId;
    }
}
