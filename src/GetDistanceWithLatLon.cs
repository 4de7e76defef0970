/*
 * Computes the great-circle distance in metres between two points given in degrees, using the
 * haversine formula on a sphere with the equatorial radius.
 */
using System;


public class GetDistanceWithLatLon
{
	//地球半径 6378137
	const double EARTH_RADIUS = 6378137;

	/// <summary>
	/// 计算两点之间的距离
	/// </summary>
	/// <param name="lat1">第一点纬度</param>
	/// <param name="lng1">第一点经度</param>
	/// <param name="lat2">第二点纬度</param>
	/// <param name="lng2">第二点经度</param>
	/// <returns>返回两点距离，单位米</returns>
	public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
	{
		double radLat1 = Rad(lat1);
		double radLng1 = Rad(lng1);
		double radLat2 = Rad(lat2);
		double radLng2 = Rad(lng2);
		double a = radLat1 - radLat2;
		double b = radLng1 - radLng2;
		// Example: (0, 0) to (0, 1) gives 2·asin(sin 0.5°)·R, which is about 111319 m.
		double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2))) * EARTH_RADIUS;
		return result;
	}
	private static double Rad(double d)
	{
		return d * Math.PI / 180.0;
	}

}
