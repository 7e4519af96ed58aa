/*
 * Declares the game's shared enums. Most give each member an explicit integer, so values that
 * Unity stores as integers keep their meaning even if members are reordered. vHitBoxType is a
 * flags enum whose members combine bitwise.
 */
using System;

public enum AnimationType
{
    Humanoid = 0,
    Generic = 1,
}

public enum AttackType
{
    Unarmed = 0,
    MeleeWeapon = 1,
}

public enum FadeInOutStatus
{
    In = 0,
    Out = 1,
    InOut = 2,
    In_OutAfterCollision = 3,
    InAfterCollision = 4,
    OutAfterCollision = 5,
    InOutAfterCollision = 6,
}

public enum ItemEffect
{
    Pulsing = 0,
    Fade = 1,
    None = 2,
}

public enum MeleeType
{
    OnlyDefense = 0,
    OnlyAttack = 1,
    AttackAndDefense = 2,
}

public enum MouseCodeEnum
{
    None = 0,
    ScrollWheel = 1,
    X = 2,
    Y = 3,
}

public enum RandomMoveCoordinates
{
    None = 0,
    XY = 1,
    XZ = 2,
    YZ = 3,
    XYZ = 4,
}

public enum RenderBillBoardType
{
    Normal = 0,
    Horizontal = 1,
    Vertical = 2,
}

/// <summary>
/// Members are passed as a System.Enum to CWSDKManager's rewarded-video methods, which only log or
/// store the value.
/// </summary>
public enum RewardedVideoAdType
{
    SkipLevel = 0,
    GetCoin = 1,
    UnLockSkin = 2,
    UnLockWeapon = 3,
    UnLockAllLevel = 4,
    TryHero = 5,
}

public enum TPCameraMode
{
    FreeDirectional = 0,
    FixedAngle = 1,
    FixedPoint = 2,
}

public enum TargetEnum
{
    Height = 0,
    Distance = 1,
    PanX = 2,
    PanY = 3,
    Pivot = 4,
}

/// <summary>
/// Values are distinct bits, so Damage | Recoil equals 3 and both can be tested with HasFlag.
/// </summary>
[Flags]
public enum vHitBoxType
{
    Damage = 1,
    Recoil = 2,
}

public enum vHumanBones
{
    RightHand = 0,
    RightLowerArm = 1,
    RightUpperArm = 2,
    RightShoulder = 3,
    LeftHand = 4,
    LeftLowerArm = 5,
    LetfUpperArm = 6,
    LeftShoulder = 7,
    RightFoot = 8,
    RightLowerLeg = 9,
    RightUpperLeg = 10,
    LeftFoot = 11,
    LeftLowerLeg = 12,
    LeftUpperLeg = 13,
    Chest = 14,
    Head = 15,
}
