/*
 * Opens panels by name as a stack. EnterPanel finds the child named for the PanelType, calls
 * GetData only on its first entry, raises it to the last sibling and pushes it. ExitPanel pops and
 * closes the newest panel, and does nothing while canExitPanel is false or the stack is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public static PanelManager instance;
    public static bool canExitPanel = true;
    private Stack<PanelBase> panelStack = new Stack<PanelBase>();
    private List<PanelBase> loadedPanel = new List<PanelBase>();

    void Awake()
    {
        instance = this;
    }

    // The panels are this object's children, each named as its PanelType member.
    public void EnterPanel(PanelType type)
    {
        PanelBase panel = transform.FindChild(type.ToString()).GetComponent<PanelBase>();
        if (!loadedPanel.Contains(panel))
        {
            loadedPanel.Add(panel);
            panel.GetData();
        }
        panel.transform.SetAsLastSibling();
        panelStack.Push(panel);
        panel.OnEnter();
    }

    public void ExitPanel()
    {
        if (!canExitPanel || panelStack.Count == 0)
        {
            return;
        }
        panelStack.Pop().OnExit();
    }
}
