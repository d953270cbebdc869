using System;
using UnityEngine;

/// <summary>
/// One skin in the garage. It shows whether the skin is owned, used and selected; its select
/// button calls Select and its use button calls Use, which raise OnSelected and OnUsed. Only an
/// owned skin can be used.
/// </summary>
public class SkinButton : MonoBehaviour
{
    public GameObject LockedIcon;
    public GameObject UsedIcon;
    public GameObject SelectedFrame;
    public GameObject UseButton;

    public event Action<SkinButton> OnSelected;
    public event Action<SkinButton> OnUsed;

    private bool _owned;
    private bool _used;

    public int ID { get; private set; }

    public void SetID(int id)
    {
        ID = id;
    }

    public void SetOwnedState(bool owned)
    {
        _owned = owned;
        Show();
    }

    public void SetUsedState(bool used)
    {
        _used = used;
        Show();
    }

    public void SetSelectedState(bool selected)
    {
        if (SelectedFrame != null)
        {
            SelectedFrame.SetActive(selected);
        }
    }

    public void Select()
    {
        if (OnSelected != null)
        {
            OnSelected(this);
        }
    }

    public void Use()
    {
        if (_owned && OnUsed != null)
        {
            OnUsed(this);
        }
    }

    private void Show()
    {
        if (LockedIcon != null)
        {
            LockedIcon.SetActive(!_owned);
        }
        if (UsedIcon != null)
        {
            UsedIcon.SetActive(_used);
        }
        if (UseButton != null)
        {
            UseButton.SetActive(_owned && !_used);
        }
    }
}
