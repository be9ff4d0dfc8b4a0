/*
 * Stores geographic points as latitude and longitude. Every constructor takes a new UID from a
 * shared static counter. Distances between points use a cosine table that the static constructor
 * fills once. PNTExt adds a timestamp, state, speed, durations, angle and signal, and both classes
 * print their numbers in invariant culture. Each class has a constructor that builds it from the
 * other, copying the coordinates and Distance but not ID.
 */
using System;
using System.Globalization;

[Serializable]
public class PNT
{
	#region Const & Static
	/// <summary>
	/// The equatorial radius of the WGS 84 ellipsoid, in metres.
	/// </summary>
	const double RADIUS = 6378137D + 0D;

	internal const double D2R_1 = Math.PI / 180;
	internal const double D2R_2 = Math.PI / 360D;

	private static long UIDCounter = 0;
	#endregion

	#region Caching
	internal long UID;
	/// <summary>
	/// Holds cosines for 0.00° to 90.00° in 0.01° steps, indexed by hundredths of a degree.
	/// </summary>
	internal readonly static double[] cos_array;
	#endregion
	#region fields
	private Int32 _ID;
	private Double _Distance;
	private Double _Lat;
	private Double _Lng;
	#endregion

	#region Properties
	public Int32 ID { get { return _ID; } set { _ID = value; } }
	public Double Distance { get { return _Distance; } set { _Distance = value; } }
	public Double Lat { get { return _Lat; } set { _Lat = value; } }
	public Double Lng { get { return _Lng; } set { _Lng = value; } }
	#endregion
	#region ctors
	public PNT()
	{
		UID = UIDCounter++;
	}
	public PNT(double[] values)
	{
		Lat = values[0];
		Lng = values[1];
		UID = UIDCounter++;
	}
	public PNT(Double _Lat, Double _Lng)
	{
		Lat = _Lat;
		Lng = _Lng;
		UID = UIDCounter++;
	}
	public PNT(PNTExt from)
	{
		Lat = from.Lat;
		Lng = from.Lng;
		Distance = from.Distance;
		UID = UIDCounter++;
	}
	#endregion

	#region Utils
	public static double DegToRad(double deg) { return (deg / 180D) * Math.PI; }
	public static double RadToDeg(double rad) { return (rad / Math.PI) * 180D; }
	public bool IsSame(PNT p1) { return ((this.Lat == p1.Lat) && (this.Lng == p1.Lng)); }
	#endregion

	public double DistanceTo(PNT toPoint)
	{
		// The index is the absolute mean latitude in hundredths of a degree, rounded. For
		// latitudes 55.0 and 55.2: 50 × 110.2 + 0.5 = 5510.5, which truncates to 5510, or
		// cos(55.10°). A mean absolute latitude above about 90.005° overruns the table and throws.
		double dLng = (toPoint.Lng - this.Lng) * cos_array[(int)Math.Abs(50D * (this.Lat + toPoint.Lat) + 0.5D)];
		double dLat = toPoint.Lat - this.Lat;
		// Treats the scaled degree offsets as flat coordinates. Multiplying by RADIUS × π/180
		// turns degrees into metres along the sphere.
		return PNT.RADIUS * PNT.D2R_1 * Math.Sqrt(dLng * dLng + dLat * dLat);
	}
	static PNT()
	{
		cos_array = new double[9001];
		for (int i = 0; i <= 9000; i++)
			cos_array[i] = Math.Cos(i * Math.PI / 18000.0);
	}
	#region Messaging
	public override string ToString()
	{
		return string.Format("{0}: Lat={1} / Lng={2}",
			this.ID,
			this.Lat.ToString("F7", CultureInfo.InvariantCulture),
			this.Lng.ToString("F7", CultureInfo.InvariantCulture));
	}
	#endregion
	/// <summary>
	/// Calc angle from vector CP1->P2 to X-axis. 
	/// </summary>
	public double AngleTo(PNT toPoint)
	{
		// Returns 0 for null or for the same instance.
		if ((toPoint != null) && !Object.ReferenceEquals(this, toPoint) && !Equals(toPoint))
		{
			// Gives the direction from toPoint to this point in degrees, from -180 to 180. Lng is
			// the x axis and Lat is the y axis.
			return Math.Atan2((this.Lat - toPoint.Lat), (this.Lng - toPoint.Lng)) * 180D / Math.PI;
		}
		return 0D;
	}
}



[Serializable]
public sealed class PNTExt : PNT
{
	#region fields
	private DateTime _DT;
	private Int32 _StateIn;
	private Double _Speed;
	private TimeSpan _Time;
	private TimeSpan _Duration;
	private Int32 _Angle;
	private Int32 _Signal;
	#endregion

	#region Properties
	public DateTime DT { get { return _DT; } set { _DT = value; } }
	public Int32 StateIn { get { return _StateIn; } set { _StateIn = value; } }
	public Double Speed { get { return _Speed; } set { _Speed = value; } }
	public TimeSpan Time { get { return _Time; } set { _Time = value; } }
	public TimeSpan Duration { get { return _Duration; } set { _Duration = value; } }
	public Int32 Angle { get { return _Angle; } set { _Angle = value; } }
	public Int32 Signal { get { return _Signal; } set { _Signal = value; } }
	#endregion
	#region ctors
	public PNTExt() { }
	public PNTExt(double Lat, double Lng) : base(Lat,Lng) {}
	/// <summary>
	/// ID and the PNTExt fields keep their defaults.
	/// </summary>
	public PNTExt(PNT p) { this.Lat = p.Lat; this.Lng = p.Lng; this.Distance = p.Distance; }
	#endregion
	#region Messaging
	public override string ToString()
	{
		// ToLocalTime treats a DT of unspecified kind as UTC. The Int32 Angle is printed with one
		// decimal, so 45 becomes "45.0".
		return string.Format("{0}, L{1}: Lat={2} / Lng={3}, Dist={4} м, Time/Dura={5}/{6}, Speed={7} km/h, Angle: {8}",
			this.ID,
			TimeZone.CurrentTimeZone.ToLocalTime(this.DT).ToString("dd.MM.yyyy HH:mm:ss"),
			this.Lat.ToString("F7", CultureInfo.InvariantCulture),
			this.Lng.ToString("F7", CultureInfo.InvariantCulture),
			this.Distance.ToString("F3", CultureInfo.InvariantCulture),
			Time,
			Duration,
			this.Speed.ToString("F2", CultureInfo.InvariantCulture),
			this.Angle.ToString("F1", CultureInfo.InvariantCulture)
			);
	}
	#endregion
}
