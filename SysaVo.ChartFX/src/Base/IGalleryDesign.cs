using System;

namespace SysaVo.ChartFX.Base
{
	// double data filters - these are handed object before or after any common initialization
	public interface IGalleryDesign
	{
		/// <summary>
		/// Fills dData in place from the supplied Random, so a seeded Random repeats the same data.
		/// </summary>
		void GetRandomData( double[] dData, Random random);

		// content
		double SetRange( double dMin, double dMax);


		// requirements (queried before output update)

		int DesiredSeries 
		{
			get;
		}
		int DesiredPoints 
		{
			get;
		}
	}

}
