/*
 * Extends IDescribedSettings with four flags, four text slots, float width and height, and an
 * order index. Size changes are reported through an Add/Remove handler pair.
 */
using System;

public interface IDimensionalControl : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void SetFlagA(bool p0);

    void SetFlagB(bool p0);

    void SetFlagC(bool p0);

    void SetFlagD(bool p0);

    void SetHeader(string p0);

    void SetFooter(string p0);

    void SetCaption(string p0);

    void SetHint(string p0);

    float GetWidth();

    void SetWidth(float p0);

    float GetHeight();

    void SetHeight(float p0);

    int GetOrder();

    void SetOrder(int p0);

    void AddSizeChanged(EventHandler p0);

    void RemoveSizeChanged(EventHandler p0);
}
