/*
 * Three enums shared by the analytics code: logging verbosity levels, outcomes of recording an
 * event, and a user's gender.
 */
using UnityEngine;

namespace Analytics
{
    public enum LogLevel
    {
        None, 
        CriticalOnly, 
        Debug, 
        All
    }

    public enum EventRecordStatus
    {
        Failed, 
        Recorded, 
        UniqueCountExceeded, 
        ParamsCountExceeded, 
        LogCountExceeded, 
        LoggingDelayed
    }

    public enum UserGender
    {
        None, 
        Male, 
        Female
    }
}
