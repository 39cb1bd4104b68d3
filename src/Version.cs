/*
 * Names five build variants, numbered 0 to 4 in declaration order.
 */
using System;

public enum  Version
{
    SteamVersion=0,
    WeGameVersion,
    CheckVersion,
    SpeShowVersion,
    DemoVersion,
}
