/*
 * Maps a worklist change status to a localized label in one of two modes chosen by the binding
 * parameter. Header mode gives three summary texts (needed, queued, done); detail mode names each
 * processing stage.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.Converters
{
	public class WorklistAnimalStatusToStringConverter : MvxValueConverter<ChangeStatus?, string>
	{
		protected override string Convert(ChangeStatus? value, Type targetType, object parameter, CultureInfo culture)
		{
			// The parameter can be a bool or text such as "true"; a null parameter means detail
			// mode.
			var isHeader = parameter != null && System.Convert.ToBoolean(parameter);

			if (isHeader)
				return value == null
					? LocalizedResources.Worklists_AnimalStatus_Needed
					: value.Value == ChangeStatus.Queued
					   ? LocalizedResources.Misc_Queued
					   : LocalizedResources.Worklists_AnimalStatus_Done;

			if (value == null)
				return string.Empty;

			switch (value)
			{
				case ChangeStatus.QueuedAwaitingVerification:
					return LocalizedResources.Worklist_Waiting_For_Connection;
				// The enum's zero value shows the same received text as Received and
				// ReceivedSuccess.
				case default(ChangeStatus):
				case ChangeStatus.Received:
				case ChangeStatus.ReceivedSuccess:
					return LocalizedResources.Worklist_Received;
				case ChangeStatus.Processing:
					return LocalizedResources.Worklist_Processing;
				case ChangeStatus.ReceivedError:
					return LocalizedResources.Worklist_System_Failed;
				case ChangeStatus.Processed:
					return LocalizedResources.Worklist_Processed;
				default:
					return string.Empty;
			}
		}
	}
}
