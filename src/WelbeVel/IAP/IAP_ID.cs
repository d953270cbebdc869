/*
 * An empty class with no members.
 */
using UnityEngine;

namespace WelbeVel.IAP
{
    public class IAP_ID
    {
       
    }
}
