/*
 * Two plain data holders for activity schedule records: one keeps DateTime bounds, the other
 * numeric start and end times, a status and an actor id.
 */
using System;

public class OActivityOnOffCfg
{
	public int activityid ;                 
	public DateTime starttime ;            
	public DateTime endtime ;            
	public DateTime showtime ;         
	public int activitytype ;   
}

public class ActivityNewCfg
{
    public int acitiveId;
    public long starttime;
    public long endtime;
    public int newstatus;
    public uint actorid;
}
