/*
 * How a task's schedule is expressed: by time, by date and time, or not at all.
 */
namespace ValroTro.Aom.Tasks
{
	public enum SchedulingType
	{
		None,
		Time,
		DateTime
	}
}
