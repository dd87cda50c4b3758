/*
 * Writes Unity vectors and quaternions into the builder as FlatBuffers values, in the x, y, z, w
 * order that BinarySaveBuilder.Load uses to rebuild them.
 */
using AER;
using Google.FlatBuffers;
using UnityEngine;

public static class FlatHelper
{
    public static Offset<FlatVector3> ConvertVector3(FlatBufferBuilder builder, Vector3 vector3)
    {
        return FlatVector3.CreateFlatVector3(builder, vector3.x, vector3.y, vector3.z);
    }

    public static Offset<FlatQuaternion> ConvertQuaternion(FlatBufferBuilder builder, Quaternion quaternion)
    {
        return FlatQuaternion.CreateFlatQuaternion(builder, quaternion.x, quaternion.y, quaternion.z, quaternion.w);
    }
}
