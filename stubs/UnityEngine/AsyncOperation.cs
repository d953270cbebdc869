// Stand-in for UnityEngine.AsyncOperation: a scene load whose progress rises frame by frame
// (Stubs.Host.Frame), stopping at 0.9 while allowSceneActivation is false.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action complete;

        internal AsyncOperation(Action complete)
        {
            this.complete = complete;
            allowSceneActivation = true;
        }

        public bool allowSceneActivation { get; set; }

        public float progress { get; private set; }

        public bool isDone { get; private set; }

        /// <summary>One frame of loading; returns false once the operation is done.</summary>
        internal bool Step()
        {
            if (isDone) return false;
            if (progress >= 0.9f && allowSceneActivation)
            {
                complete();
                progress = 1f;
                isDone = true;
                return false;
            }
            progress = Mathf.Min(0.9f, progress + 0.1f);
            return true;
        }
    }
}
