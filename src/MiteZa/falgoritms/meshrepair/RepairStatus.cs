/*
 * Lists repair job states in positional order, from Inserted (0) to Unknown_Status (7).
 */
using System;

namespace MiteZa.falgoritms.meshrepair
{
    [Serializable]
    public enum RepairStatus
    {
        Inserted,
        In_Queue, 
        Reading_File,
        Repairing,
        Repair_Success,
        Repair_Failed,
        Error,
        Unknown_Status
    }
}
