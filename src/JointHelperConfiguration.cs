/*
 * Runs from the Inspector to move joint settings between a TextAsset and the JointHelperBase on
 * the same GameObject. Loading parses the text through the helper and applies it to a joint;
 * saving snapshots this object's ConfigurableJoint into a ConfigurableJointData and passes it to
 * the helper's Save. Both commands first find and cache the helper.
 */
using UnityEngine;

public class JointHelperConfiguration : MonoBehaviour {
    public TextAsset Configuration;
    /// <summary>
    /// Filled by GetHelperBase; both commands expect a JointHelperBase on this GameObject and fail
    /// without one.
    /// </summary>
    private JointHelperBase _jointHelper;

    /// <summary>
    /// ContextMenu adds this command to the component's Inspector menu.
    /// </summary>
    [ContextMenu("Load Configuration Data")]
    public void LoadConfigurationData()
    {
        GetHelperBase();

        // Needs Configuration assigned. Load must run first because its result feeds the later
        // calls; Connect gets this GameObject and a null Rigidbody, then Instantiation and
        // ConfigureJoint both receive the parsed data.
        var jointData = _jointHelper.Load(Configuration.text);
        _jointHelper.Connect(gameObject, null);
        _jointHelper.Instantiation(jointData);
        _jointHelper.ConfigureJoint(jointData);
    }

    [ContextMenu("Save Configuration Data")]
    public void SaveConfigurationData()
    {
        GetHelperBase();
        // Needs a ConfigurableJoint on this GameObject; every field of the new data object is read
        // from it before Save is called.
        var joint = GetComponent<ConfigurableJoint>();

        var data = new ConfigurableJointData();
        data.Anchor = joint.anchor;
        data.AngularXDrive = joint.angularXDrive;
        data.AngularXLimitSpring = joint.angularXLimitSpring;
        data.AngularXMotion = joint.angularXMotion;
        data.AngularYLimit = joint.angularYLimit;
        data.AngularYMotion = joint.angularYMotion;
        data.AngularYZDrive = joint.angularYZDrive;
        data.AngularYZLimitSpring = joint.angularYZLimitSpring;
        data.AngularZLimit = joint.angularZLimit;
        data.AngularZMotion = joint.angularZMotion;
        data.AutoConfigureConnectedAnchor = joint.autoConfigureConnectedAnchor;
        data.Axis = joint.axis;
        data.BreakForce = joint.breakForce;
        data.BreakTorque = joint.breakTorque;
        data.ConfiguredInWorldSpace= joint.configuredInWorldSpace;
        data.ConnectedAnchor = joint.connectedAnchor;
        data.EnableCollision = joint.enableCollision;
        data.EnablePreprocessing = joint.enablePreprocessing;
        data.HighAngularXLimit = joint.highAngularXLimit;
        data.JointProjectionMode = joint.projectionMode;
        data.LinearLimit = joint.linearLimit;
        data.LinearLimitSpring = joint.linearLimitSpring;
        data.LowAngularXLimit = joint.lowAngularXLimit;
        data.ProjectionAngle = joint.projectionAngle;
        data.ProjectionDistance = joint.projectionDistance;
        data.RotationDriveMode = joint.rotationDriveMode;
        data.SecondaryAxis = joint.secondaryAxis;
        data.SlerpDrive = joint.slerpDrive;
        data.SwapBodies = joint.swapBodies;
        data.TargetAngularVelocity = joint.targetAngularVelocity;
        data.TargetPosition = joint.targetPosition;
        data.TargetRotation = joint.targetRotation;
        data.TargetVelocity = joint.targetVelocity;
        data.XDrive = joint.xDrive;
        data.XMotion = joint.xMotion;
        data.YDrive = joint.yDrive;
        data.YMotion = joint.yMotion;
        data.ZDrive = joint.zDrive;
        data.ZMotion = joint.zMotion;
        _jointHelper.Save(data);
    }

    /// <summary>
    /// Searches only while the cache is empty, so the first call pays for GetComponent and later
    /// calls reuse the result.
    /// </summary>
    private void GetHelperBase()
    {
        if(_jointHelper == null)
        {
            _jointHelper = GetComponent<JointHelperBase>();
        }
    }
}
