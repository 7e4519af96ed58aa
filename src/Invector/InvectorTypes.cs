/*
 * Declares small types shared across namespaces: point-set structs, a flags enum for hit bar
 * positions, the input device enum, damage and melee interfaces, and item delegates and enums.
 * Implementers of vIDamageReceiver and vIMeleeFighter provide the behaviour, so these declarations
 * only fix signatures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Invector
{
    public struct BoxPoint
    {
        public Vector3 top;
        public Vector3 center;
        public Vector3 bottom;
    }

    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }

    /// <summary>
    /// Powers of two allow combinations: Top | Bottom equals 5, and None (0) means no point is set.
    /// </summary>
    [Flags]
    public enum HitBarPoints
    {
        None = 0,
        Top = 1,
        Center = 2,
        Bottom = 4,
    }
}

namespace Invector.CharacterController
{
    [HideInInspector]
    public enum InputDevice
    {
        MouseKeyboard = 0,
        Joystick = 1,
        Mobile = 2,
    }
}

namespace Invector.EventSystems
{
    public interface vIDamageReceiver
    {
        /// <summary>
        /// Because hitReaction defaults to true, callers that omit it request a hit reaction.
        /// </summary>
        void TakeDamage(Damage damage, bool hitReaction = true);
    }

    public interface vIMeleeFighter
    {
        void OnEnableAttack();
        void OnDisableAttack();
        void ResetAttackTriggers();
        void BreakAttack(int breakAtkID);
        void OnRecoil(int recoilID);
        /// <summary>
        /// The attacker is passed as the interface, so any vIMeleeFighter implementation can be the
        /// source of an attack.
        /// </summary>
        void OnReceiveAttack(Damage damage, vIMeleeFighter attacker);
        vCharacter Character();
    }
}

namespace Invector.ItemManager
{
    /// <summary>
    /// The four delegates each take either one vItemSlot or a list of them.
    /// </summary>
    public delegate void ItemSlotEvent(vItemSlot item);
    public delegate void OnCompleteSlotList(List<vItemSlot> slots);
    public delegate void OnSelectSlot(vItemSlot slot);
    public delegate void OnSubmitSlot(vItemSlot slot);

    public interface vIEquipment
    {
        void OnEquip(vItem item);
        void OnUnequip(vItem item);
    }

    public enum vItemAttributes
    {
        Health = 0,
        Stamina = 1,
        Damage = 2,
        StaminaCost = 3,
        DefenseRate = 4,
        DefenseRange = 5,
        AmmoCount = 6,
        MaxHealth = 7,
        MaxStamina = 8,
    }

    public enum vItemType
    {
        Consumable = 0,
        MeleeWeapon = 1,
        Shooter = 2,
        Ammo = 3,
    }
}
