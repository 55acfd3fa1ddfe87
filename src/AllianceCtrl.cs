using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of the alliance screens: the main panel (info, members, requests, list, check-in),
/// the event panel and, when one stands in the scene, the creation-and-list panel. AllianceDataStore pushes every server
/// change through here; a change for a panel that is not built is dropped, since a panel reads
/// the whole store when it is built. Static only; Clear destroys every panel.
/// </summary>
public class AllianceCtrl
{
    private static AllianceMainPanel mainPanel;
    private static AllianceEventPanel eventPanel;

    /// <summary>
    /// Builds the main panel on first use (its Init sends the info and list requests and opens
    /// it); later calls only show it again.
    /// </summary>
    public static void OpenMainPanel()
    {
        if (!mainPanel)
        {
            mainPanel = AllianceMainPanel.Init();
            return;
        }
        mainPanel.Open();
    }

    public static void CloseMainPanel(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        if (mainPanel)
        {
            mainPanel.Close();
        }
    }

    public static void HideMainPanel()
    {
        if (mainPanel)
        {
            mainPanel.Hide();
        }
    }

    /// <summary>
    /// The player was put out of the alliance: the main panel goes, and the next open builds it
    /// for a player without one.
    /// </summary>
    public static void ClearMainPanel()
    {
        if (mainPanel)
        {
            mainPanel.Clear();
        }
        mainPanel = null;
    }

    /// <summary>
    /// The creation-and-list panel, when one stands in the scene.
    /// </summary>
    private static AllianceCreationAndList GetCreationAndList()
    {
        Transform tr = UIManager.GetUITransform(UIAlliance.PATH_ALLIANCE_CREATION_LIST);
        return tr != null ? tr.GetComponent<AllianceCreationAndList>() : null;
    }

    public static void CloseCreationAndList(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        AllianceCreationAndList creationAndList = GetCreationAndList();
        if (creationAndList)
        {
            creationAndList.Close();
        }
    }

    public static void HideCreationAndList()
    {
        AllianceCreationAndList creationAndList = GetCreationAndList();
        if (creationAndList)
        {
            creationAndList.Hide();
        }
    }

    /// <summary>
    /// Opens the event panel from the main panel, whose place it takes; its back button returns.
    /// </summary>
    public static void ActivateEventPanel()
    {
        if (!eventPanel)
        {
            eventPanel = AllianceEventPanel.Init();
        }
        HideMainPanel();
        eventPanel.Open(true);
    }

    public static void CLoseEventPanel(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        if (eventPanel)
        {
            eventPanel.Close();
        }
    }

    /// <summary>
    /// Asks to dissolve the alliance (president) or to leave it (anyone else).
    /// </summary>
    public static void DismissAlliance()
    {
        if (mainPanel)
        {
            mainPanel.Dismiss(null);
        }
    }

    public static void ApplyPermission()
    {
        if (mainPanel)
        {
            mainPanel.ApplyPermission();
        }
    }

    public static void UpdateAllianceInfo(AllianceDetail detail)
    {
        if (mainPanel)
        {
            mainPanel.UpdateAllianceInfo(detail);
        }
    }

    public static void InitAllianceMember(List<AllianceMember> members)
    {
        if (mainPanel)
        {
            mainPanel.InitAllianceMember(members);
        }
    }

    public static void AddMember(AllianceMember member)
    {
        if (mainPanel)
        {
            mainPanel.AddMember(member);
        }
    }

    public static void DeleteMember(int id)
    {
        if (mainPanel)
        {
            mainPanel.DeleteMember(id);
        }
    }

    public static void RefreshMembers()
    {
        if (mainPanel)
        {
            mainPanel.RefreshMembers();
        }
    }

    public static void InitAllianceRequest(List<AllianceRequest> requests)
    {
        if (mainPanel)
        {
            mainPanel.InitAllianceRequest(requests);
        }
    }

    public static void AddRequest(AllianceRequest request)
    {
        if (mainPanel)
        {
            mainPanel.AddRequest(request);
        }
    }

    public static void DeleteRequest(int id)
    {
        if (mainPanel)
        {
            mainPanel.DeleteRequest(id);
        }
    }

    public static void OnModifyAllianceSuccess()
    {
        if (mainPanel)
        {
            mainPanel.OnModifyAllianceSuccess();
        }
    }

    public static void OnGetRandomAllianceReturn(List<AllianceBrief> alliances)
    {
        if (mainPanel)
        {
            mainPanel.OnGetRandomAllianceReturn(alliances);
        }
        AllianceCreationAndList creationAndList = GetCreationAndList();
        if (creationAndList)
        {
            creationAndList.OnGetRandomAllianceReturn(alliances);
        }
    }

    /// <summary>
    /// The event panel puts its own check-in view on the main panel's check-in node, so only one of
    /// the two is fed: the event panel's while it is open, the main panel's otherwise.
    /// </summary>
    public static void UpdateCheckinInfo(AllianceCheckinInfo info)
    {
        if (eventPanel && eventPanel.gameObject.activeInHierarchy)
        {
            eventPanel.UpdateCheckinInfo(info);
        }
        else if (mainPanel)
        {
            mainPanel.UpdateCheckinInfo(info);
        }
    }

    public static void UpdateApplyPresidentStatus()
    {
        if (mainPanel)
        {
            mainPanel.UpdateApplyPresidentStatus();
        }
    }

    /// <summary>
    /// Leaving the city: every panel is destroyed and the store emptied.
    /// </summary>
    public static void Clear()
    {
        if (eventPanel)
        {
            eventPanel.Clear();
        }
        eventPanel = null;
        AllianceCreationAndList creationAndList = GetCreationAndList();
        if (creationAndList)
        {
            creationAndList.Clear();
        }
        ClearMainPanel();
        AllianceDataStore.Clear();
    }
}
