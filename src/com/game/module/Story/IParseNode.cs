/*
 * Implemented by types that fill themselves from an XMLNode.
 */
using UnityEngine;
namespace Com.Game.Module.Story
{
    public interface IParseNode
    {
        void ParseNode(XMLNode node);
    }
}
