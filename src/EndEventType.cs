/*
 * FailEndEvent is 3, the same bits as EndEvent plus SuccessEndEvent.
 */
using System;

[Flags]
    public enum EndEventType
    {
        None = 0,
        EndEvent = 1 << 0,
        SuccessEndEvent = 1 << 1,
        FailEndEvent = 3
    }
