/*
 * Keeps a stack of id-tagged Escape callbacks. Each Escape press pops the top entry and calls it
 * with its id, unless Disabled is set. Callers push an entry when they open, then remove it either
 * only if it is on top or wherever it lies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;

namespace WELRENIX.Input.Keyboard
{
    /// <summary>
    /// This class manages the stack of escape pressed callbacks, because any UI button can be clicked with esc.
    /// </summary>
    public class EscHandler : BaseInputHandler
    {
        Stack<CallbackData> m_escStack = new Stack<CallbackData>();
        public bool Disabled = false;

        private class CallbackData
        {
            public string id;
            public System.Action<string> callback;

            public CallbackData(string Id, System.Action<string> Callback)
            {
                id = Id;
                callback = Callback;
            }

            public void Call()
            {
                callback.Invoke(id);
            }
        }

        protected override void DoStart()
        {
            base.DoStart();
            KeyboardInputHandler keyHandler = InputManager.Instance.GetInputHandler<KeyboardInputHandler>();
            keyHandler.RegisterKeyHandler(KeyCode.Escape, OnEscPressed, true);
        }

        public void AddEscHandler(string id, System.Action<string> callback)
        {
            m_escStack.Push(new CallbackData(id, callback));
        }

        /// <summary>
        /// Does nothing when the stack is empty or another id is on top, so an entry buried under a
        /// later one stays.
        /// </summary>
        public void PopIfLastId(string id)
        {
            if (m_escStack.Count == 0)
                return;

            if (m_escStack.Peek().id == id)
                PopEscHandler();
        }

        /// <summary>
        /// Removes every entry with the id, wherever it lies in the stack.
        /// </summary>
        public void RemoveId(string id)
        {
            // Enumerating a stack yields the top first, and the constructor pushes in enumeration
            // order, so Reverse keeps the order. For example, A,B,C with C on top enumerates as
            // C,B,A, reverses to A,B,C, and rebuilds with C on top.
            m_escStack = new Stack<CallbackData>(m_escStack.Reverse().Where(data => data.id != id));
        }

        public void PopEscHandler()
        {
            // Throws InvalidOperationException when the stack is empty.
            m_escStack.Pop();
        }

        private void OnEscPressed(KeyCode keyPressed)
        {
            if (Disabled)
                return;

            if (m_escStack.Count > 0)
            {
                // The entry is popped before its callback runs, so the callback sees a stack that
                // no longer holds it.
                m_escStack.Pop().Call();
            }
        }
    }
}
