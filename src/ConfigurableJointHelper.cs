/*
 * Builds a Unity ConfigurableJoint on a stored GameObject from a ConfigurableJointData record, and
 * saves or loads such records through DataHandler at one fixed asset path. Connect must run before
 * ConfigureJoint, because ConfigureJoint adds the component to the object that Connect stored.
 * ConfigureJoint then copies each field of the record onto the new joint and keeps the joint in
 * _joint. The Instantiation overloads only store the value they are given in a field.
 */
using UnityEngine;
public class ConfigurableJointHelper : JointHelperBase
{
  public ConfigurableJointHelper()
  {
  }

  /// <summary>
  /// Only the GameObject is kept, and the rigidBody argument is not used.
  /// </summary>
  public override void Connect(GameObject connectedObject, Rigidbody rigidBody)
  {
    _connectedObject = connectedObject;
  }

  public override void ConfigureJoint(object data)
  {
    // The data must be a ConfigurableJointData. With any other type, `as` gives null and the first
    // property read below throws a NullReferenceException.
    ConfigurableJointData cBinding = data as ConfigurableJointData;

    // Each call adds a new joint component, so calling this twice leaves two joints on the object.
    ConfigurableJoint joint = _connectedObject.AddComponent<ConfigurableJoint>();
    joint.anchor = cBinding.Anchor;
    joint.angularXDrive = cBinding.AngularXDrive;
    joint.angularXLimitSpring = cBinding.AngularXLimitSpring;
    joint.angularXMotion = cBinding.AngularXMotion;
    joint.angularYLimit = cBinding.AngularYLimit;
    joint.angularYMotion = cBinding.AngularYMotion;
    joint.angularYZDrive = cBinding.AngularYZDrive;
    joint.angularYZLimitSpring = cBinding.AngularYZLimitSpring;
    joint.angularZLimit = cBinding.AngularZLimit;
    joint.angularZMotion = cBinding.AngularZMotion;
    joint.axis = cBinding.Axis;
    joint.breakForce = cBinding.BreakForce;
    joint.breakTorque = cBinding.BreakTorque;
    joint.configuredInWorldSpace = cBinding.ConfiguredInWorldSpace;
    joint.connectedAnchor = cBinding.ConnectedAnchor;
    joint.enableCollision = cBinding.EnableCollision;
    joint.highAngularXLimit = cBinding.HighAngularXLimit;
    joint.projectionMode = cBinding.JointProjectionMode;
    joint.linearLimit = cBinding.LinearLimit;
    joint.linearLimitSpring = cBinding.LinearLimitSpring;
    joint.lowAngularXLimit = cBinding.LowAngularXLimit;
    joint.projectionAngle = cBinding.ProjectionAngle;
    joint.projectionDistance = cBinding.ProjectionDistance;
    joint.rotationDriveMode = cBinding.RotationDriveMode;
    joint.secondaryAxis = cBinding.SecondaryAxis;
    joint.slerpDrive = cBinding.SlerpDrive;
    joint.swapBodies = cBinding.SwapBodies;
    joint.targetAngularVelocity = cBinding.TargetAngularVelocity;
    joint.targetPosition = cBinding.TargetPosition;
    joint.targetRotation = cBinding.TargetRotation;
    joint.targetVelocity = cBinding.TargetVelocity;
    joint.xDrive = cBinding.XDrive;
    joint.xMotion = cBinding.XMotion;
    joint.yDrive = cBinding.YDrive;
    joint.yMotion = cBinding.YMotion;
    joint.zDrive = cBinding.ZDrive;
    joint.zMotion = cBinding.ZMotion;
    joint.autoConfigureConnectedAnchor = cBinding.AutoConfigureConnectedAnchor;
    joint.enablePreprocessing = cBinding.EnablePreprocessing;

    // _joint is assigned only after every property is copied, so it keeps its old value if a read
    // above throws.
    _joint = joint;
  }

  public override void Instantiation()
  {
  }

  public override void Instantiation(string data)
  {
    _data = data;
  }

  public override void Instantiation(object data)
  {
    _jointData = data;
  }

  public override object Load(string data)
  {
    // This reads from the same fixed path that Save writes to, and it ignores the data argument.
    return DataHandler.Read<ConfigurableJointData>("Assets/Test.txt");
  }

  public override void Release()
  {
  }

  public override void Save(object data)
  {
    DataHandler.Write<ConfigurableJointData>(data as ConfigurableJointData, "Assets/Test.txt");
  }
}
