using System;
using System.Collections.Generic;
using MiteZa.objects;
using SkiaSharp;

public interface ISettingsEditor : IRefreshable, IUiDispatcher {
    void AddAttachedObject(FAttachedObjectSettings value);
    void RemoveAttachedObject(FAttachedObjectSettings value);
    Dictionary<string, PositionSettings> GetObjectProperties();
    void SetObjectProperties(Dictionary<string, PositionSettings> value);
    /// <summary>
    /// SKBitmap is IDisposable, so who disposes a replaced thumbnail must be agreed.
    /// </summary>
    void SetObjectThumbnail(SKBitmap value);
    int GetObjectId();
    int GetVertexCount();
    bool GetIsLocked();
    void SetIsLocked(bool value);
    bool GetIsSelected();
    void SetIsSelected(bool value);
    void SetObjectName(string value);
    bool GetIsVisible();
    void SetIsVisible(bool value);
    /// <summary>
    /// Changed and deleted handlers come in add/remove pairs. Remove each subscription with the
    /// same delegate before the subscriber is discarded.
    /// </summary>
    void AddObjectChangedHandler(EventHandler value);
    void RemoveObjectChangedHandler(EventHandler value);
    void AddObjectDeletedHandler(EventHandler value);
    void RemoveObjectDeletedHandler(EventHandler value);
    void ClearObjectSettings();
}
