/*
 * Base state for PCFsmSimple: keeps its parent machine and offers empty enter, execute and exit
 * hooks; the default name is ToString().
 */
using UnityEngine;

public class PCStateSimple
{
    protected PCFsmSimple _parentMachine;

    public PCStateSimple( PCFsmSimple pParentMachine )
    {
        _parentMachine = pParentMachine;
    }

    public virtual void OnEnter()
    {

    }
    public virtual void OnExecute()
    {

    }
    public virtual void OnExit()
    {

    }

    public virtual string GetStateName()
    {
        return this.ToString();
    }
}
