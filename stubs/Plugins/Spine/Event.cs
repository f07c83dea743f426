// Stand-in for Spine.Event and Spine.EventData (an event keyed on an animation timeline, and its setup data).
namespace Spine
{
	/// <summary>Setup data of a named event, as the skeleton data defines it.</summary>
	public class EventData
	{
		public EventData(string name)
		{
			Name = name;
		}

		public string Name { get; }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }
		/// <summary>Sound the event plays ("" when none).</summary>
		public string AudioPath { get; set; }
		public float Volume { get; set; } = 1;
		public float Balance { get; set; }

		public override string ToString() => Name;
	}

	/// <summary>One firing of an event; its values start as the data's defaults.</summary>
	public class Event
	{
		public Event(float time, EventData data)
		{
			Time = time;
			Data = data;
			Int = data.Int;
			Float = data.Float;
			String = data.String;
			Volume = data.Volume;
			Balance = data.Balance;
		}

		public EventData Data { get; }
		/// <summary>Animation time at which the event fires.</summary>
		public float Time { get; }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }
		public float Volume { get; set; }
		public float Balance { get; set; }

		public override string ToString() => Data.Name;
	}
}
