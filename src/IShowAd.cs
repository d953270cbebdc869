using System;

/// <summary>
/// Shows an ad and reports its close or its failure.
/// </summary>
public interface IShowAd
{
    event Action OnFailCallBack;
    event Action OnCloseCallBack;

    void Show();
    void Preload();
    void ClearFailCallBack();
    void ClearCloseCallBack();
    void InvokeClose();
}
