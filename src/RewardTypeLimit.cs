using System;

/// <summary>
/// Each reward kind is a distinct power of two, so kinds can be combined.
/// </summary>
[Flags]
public enum RewardTypeLimit
{
    money = 1,
    supply = 2,
    oil = 4,
    material = 8,
    med = 16,
    weapon = 32,
    armor = 64,
    decoration = 128,
    equipment = 256,
    /// <summary>
    /// noLimit is 8192, the highest bit, above elec at 4096.
    /// </summary>
    noLimit = 8192,
    stone = 512,
    wood = 1024,
    metal = 2048,
    elec = 4096,
}
