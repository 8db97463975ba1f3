/*
 * Declares an empty internal class named List in the card module namespace.
 */
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Card
{
    class List
    {
    }
}
