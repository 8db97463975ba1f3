/*
 * Provides the default behaviour for a story action: it can be interrupted, it does not wait for a
 * manual switch to the next scene, and its lifecycle hooks are empty until overridden. Finish only
 * sets the finished flag, which subclasses call when their action is done.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class BaseAction : IParseNode
    {
        protected bool block;
        /// <summary>
        /// Set by Finish; nothing shown here resets it.
        /// </summary>
        protected bool finished;

        public BaseAction()
            : base()
        {

        }

        /// <summary>
        /// 动作结束
        /// </summary>
        protected virtual void Finish()
        {
            this.finished = true;
        }

        #region implement

        /// <summary>
        /// 此动作是否可以被掠过
        /// </summary>
        public virtual bool CanInterrupt
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 此动作是否需要手动切换到下一幕
        /// </summary>
        public virtual bool MannualSwitch
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 是否已具备手动切换到下一幕的条件
        /// </summary>
        public virtual bool CanMannualSwitch
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// 开始表演此动作
        /// </summary>
        public virtual void Run()
        {

        }

        /// <summary>
        /// 停止表演
        /// </summary>
        public virtual void Stop()
        {

        }

        /// <summary>
        /// 动作播放完之后调用，子类可继承做一些清理动作
        /// </summary>
        public virtual void AfterPlayed()
        {

        }

        /// <summary>
        /// Reads the action's settings from its XML node; the default reads nothing.
        /// </summary>
        public virtual void ParseNode(XMLNode node)
        {

        }

        /// <summary>
        /// 释放
        /// </summary>
        public virtual void Clear()
        {

        }

        #endregion


        /// <summary>
        /// Per-frame hook with no default work.
        /// </summary>
        public virtual void Update()
        {
        }
    }
}
