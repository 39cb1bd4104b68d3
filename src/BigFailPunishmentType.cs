/*
 * Each punishment has its own bit, so several punishments can be combined in one value and tested
 * separately with bitwise checks.
 */
using System;

    [Flags]
    public enum BigFailPunishmentType
    {
        LoseHp = 1 << 0,
        LoseMor = 1 << 1,
        GetWound = 1 << 2,
        LoseMoney = 1 << 3,
        LoseSupply = 1 << 4,
        LoseOil = 1 << 5,
        LoseMaterial = 1 << 6,
        LoseExp = 1 << 7,
        LoseTreasureLv = 1 << 8,
        AddDangerLv = 1 << 9,
        LoseResistStrength = 1 << 10,
    }
