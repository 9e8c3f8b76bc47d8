/*
 * Declares the Android application object, which only forwards its Java handle to Application.
 */
using System;
using Android.App;
using Android.Runtime;

namespace TagPrintMobile.Droid
{
	[Application]
	public class TagPrintApp : Application
	{
		/// <summary>
		/// The runtime calls this constructor to wrap an existing Java instance.
		/// </summary>
		public TagPrintApp (IntPtr javaReference, JniHandleOwnership transfer) : 
			base(javaReference, transfer)
		{
		}
	}
}
