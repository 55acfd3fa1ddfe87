/*
 * Carries a soldier's step, grid path and command type, plus an operation built lazily by an
 * overridable factory; subclasses override hooks for finished operations and the soldier's death.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Seldenor.Pathfinding;

public class Command 
{     
    public int Step { get; set; }         
    public List<GridNode> Path { get; set; }
    public CommandType Type { get; set; }         
    private Operation _CurrentOp;
    public Operation CurrentOp 
    { 
        get
        { 
            // Cached on first read; a null result triggers MakeCurrentOp again next read.
            return _CurrentOp ?? (_CurrentOp = MakeCurrentOp()); 
        }	   
    }     
    public Soldier Soldier { get; set; }

    protected void MakeMoveToNextGridOp()
    {        
        if (Path == null || Path.Count == 0)
        {
            _CurrentOp = null;
        }
    }

    public virtual void OnOpFinished()
    {                
        
    }

    protected virtual Operation MakeCurrentOp()
    {
        return null;
    }

    protected virtual void OnSoldierDead() 
    {
        
    }

    private GridNode GetNextGrid()
    {
        return Path[0];
    }
}
