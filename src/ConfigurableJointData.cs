/*
 * Plain field-for-field copy of a ConfigurableJoint's settings with no behaviour:
 * JointHelperConfiguration.SaveConfigurationData fills every field from the joint's matching
 * property and hands the object to a JointHelperBase.Save implementation.
 */
using UnityEngine;

/// <summary>
/// A fresh instance holds default values, so TargetRotation starts as the all-zero quaternion
/// rather than identity until it is assigned.
/// </summary>
public class ConfigurableJointData
{
    public Vector3 Anchor;
    public Vector3 Axis;
    public bool AutoConfigureConnectedAnchor;
    public Vector3 ConnectedAnchor;
    public Vector3 SecondaryAxis;    

    public ConfigurableJointMotion XMotion;
    public ConfigurableJointMotion YMotion;
    public ConfigurableJointMotion ZMotion;
    public ConfigurableJointMotion AngularXMotion;
    public ConfigurableJointMotion AngularYMotion;
    public ConfigurableJointMotion AngularZMotion;


    /// <summary>
    /// Limits, springs and drives are structs, so these fields hold copies and later edits to the
    /// joint do not change them.
    /// </summary>
    public SoftJointLimitSpring LinearLimitSpring;
    public SoftJointLimit LinearLimit;

    public SoftJointLimitSpring AngularXLimitSpring;
    public SoftJointLimit LowAngularXLimit;
    public SoftJointLimit HighAngularXLimit;
    public SoftJointLimitSpring AngularYZLimitSpring;
    public SoftJointLimit AngularYLimit;
    public SoftJointLimit AngularZLimit;

    public Vector3 TargetPosition;
    public Vector3 TargetVelocity;

    public JointDrive XDrive;
    public JointDrive YDrive;
    public JointDrive ZDrive;

    public Quaternion TargetRotation;
    public Vector3 TargetAngularVelocity;
    public RotationDriveMode RotationDriveMode;
    public JointDrive AngularXDrive;
    public JointDrive AngularYZDrive;
    public JointDrive SlerpDrive;

    /// <summary>
    /// Filled from the joint's projectionMode property; the other fields share their property's
    /// name.
    /// </summary>
    public JointProjectionMode JointProjectionMode;
    public float ProjectionDistance;
    public float ProjectionAngle;
    public bool ConfiguredInWorldSpace;
    public bool SwapBodies;

    public float BreakForce;
    public float BreakTorque;
    public bool EnableCollision;
    public bool EnablePreprocessing;
}
