/*
 * Keeps per-point attribute objects in a list that grows on demand and exposes it through
 * ICollection. Readers can index it freely, while ApplyPointAttributes only touches points that
 * already have an entry.
 */
namespace SysaVo.ChartFX.Lite
{
	using System;
	using System.Collections;

	public sealed class PointAttributesCollection : System.Collections.ICollection
	{
		private ArrayList items;
		private SeriesSettings settings;

		internal PointAttributesCollection(SeriesSettings globalAttributes) : this()
		{ settings = globalAttributes; }

		public PointAttributesCollection()
		{
			items = new ArrayList();
		}

		//
		//	Indexers
		//
		public PointAttributes this[int n]
		{
			get 
			{
				// Reading past the end fills the gap, so this[5] on an empty collection creates
				// six entries. A negative index adds nothing, and ArrayList throws.
				for (int i = items.Count; i <= n; i++)
				{
					items.Add(new PointAttributes());
				}
				return (PointAttributes) items[n];
			}
		}

		//
		//	Internal
		//
		internal void ApplyPointAttributes(int bi, SysaVo.ChartFX.Lite.Base.ChartStyleBase lpBase)
		{
			// Points without an entry leave the target unchanged.
			if (bi >= items.Count) return;

			PointAttributes attributes = (PointAttributes) items[bi];
			attributes.ApplyTo(lpBase);
		}

		//
		//	ICollection members
		//
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		int System.Collections.ICollection.Count
		{
			get 
			{
				return items.Count;
			}
		}	
		
		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}	
		
		object System.Collections.ICollection.SyncRoot
		{ 
			get 
			{
				return items.SyncRoot; 
			}
		} 
		
		bool System.Collections.ICollection.IsSynchronized
		{ 
			get 
			{
				return items.IsSynchronized;
			}
		}

		//
		//	Public members
		//
		public void CopyTo(PointAttributes[] array, int index)
		{
			items.CopyTo(array, index);
		}
	}
}
