/*
 * Sets IsBusy to true on construction and back to false on Dispose, so a using block marks work.
 */
using System;

namespace Dranovex.Mobile.Application.ViewModels
{
	public class BusyAction : IDisposable
	{
		private readonly ICanBeBusy _busyObject;

		public BusyAction(ICanBeBusy busy)
		{
			_busyObject = busy;
			_busyObject.IsBusy = true;
		}

		public void Dispose()
		{
			_busyObject.IsBusy = false;
		}
	}
}
