/*
 * Object here is System.Object; the callback also passes an extra param after the code.
 */
using System;

namespace com.game.vo
{
    public delegate void MeDataUpateHandlerWithParam(Object sender, int code,object param);
}
