/// <summary>
/// Lists hero bonus kinds numbered from 0 in declaration order, so inserting or reordering a member
/// shifts the number of every later one.
/// </summary>
public enum HeroSpeAddDataType
{
    str = 0,
    agl,
    inte,
    con,
    wil,

    maxHpAdd,
    maxHpMulti,
    woundResist,
    moraleRecoverMulti,

    atkAdd,
    atkMulti,
    antiDefAdd,

    defAdd,
    defMulti,

    speedAdd,
    speedMulti,

    accAdd,
    evadeAdd,

    critRateAdd,
    critDamAdd,
    antiCritRateAdd,

    blockRateAdd,

    expRateMulti,
    medMulti,
    supMulti,
    trophieMulti
}
