/*
 * Support settings form contract that holds a priority, float offsets on X, Y and Z, and a support
 * geometry type. Each value has its own getter and setter, and a state-changed notification has an
 * add/remove pair.
 */
using System;
using MiteZa.objects;

public interface ISupportSettings : IInteractive, IFormHost
{
    int GetPriority();
    void SetPriority(int value);
    void AddStateChanged(EventHandler handler);
    void RemoveStateChanged(EventHandler handler);
    float GetOffsetX();
    void SetOffsetX(float value);
    float GetOffsetY();
    void SetOffsetY(float value);
    float GetOffsetZ();
    void SetOffsetZ(float value);
    /// <summary>
    /// Geometry type comes from the shared MiteZa object model.
    /// </summary>
    FSupportGeometryType GetSupportType();
    void SetSupportType(FSupportGeometryType value);
}
