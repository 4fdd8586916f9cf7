/*
 * Base view model whose typed navigation parameter is delivered through the abstract Prepare
 * method.
 */
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels
{
	public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter>
	{
		public abstract void Prepare(TParameter parameter);
	}
}
