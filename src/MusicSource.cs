/// <summary>
/// Wraps an assignable Unity AudioSource and exposes its volume converted to and from a Measure.
/// </summary>
public class MusicSource
{
	private UnityEngine.AudioSource source;

	public MusicSource()
	{
	}

	public UnityEngine.AudioSource Source
	{
		get
		{
			return source;
		}
		set
		{
			source = value;
		}
	}

	/// <summary>
	/// Source must be assigned before either accessor runs, because both read or write its volume
	/// directly.
	/// </summary>
	public Measure Volume
	{
		get
		{
			return Measure.D(source.volume);
		}
		set
		{
			source.volume = value.ToFloat();
		}
	}
}
