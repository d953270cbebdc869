// Stand-in for Curvy's FluffyUnderware.Curvy.CurvySplineMoveEventArgs and CurvySplineMoveEvent:
// what a controller's move events send.
using System;
using UnityEngine.Events;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineMoveEventArgs : EventArgs
    {
    }

    [Serializable]
    public class CurvySplineMoveEvent : UnityEvent<CurvySplineMoveEventArgs>
    {
    }
}
