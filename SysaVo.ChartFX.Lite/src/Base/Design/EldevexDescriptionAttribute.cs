/*
 * Property-level description attribute that hands its text to the base class and overrides
 * Dictionary with a static field. Every instance of this attribute class therefore reads and
 * writes the same dictionary.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;

namespace SysaVo.ChartFX.Lite.Base.Design
{
	/// <summary>
	/// Description attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
    public class EldevexDescriptionAttribute
            : EldevexDescriptionBaseAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public EldevexDescriptionAttribute(string s) : base(s)
        {
        }

        /// <summary>
        /// a dictionary
        /// </summary>
        private static StringDictionary mvarDictionary;
        /// <summary>
        /// Dictionary.
        /// </summary>
        public override StringDictionary Dictionary
        {
            get
            {
                // Returns null until a setter on some instance has assigned a dictionary.
                return  mvarDictionary;
            }
            set
            {
                mvarDictionary = value;
            }
        }
    }

}
