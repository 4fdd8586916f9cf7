/*
 * Unit checks on application-layer logic that need no running app: how task filters combine, the
 * order in which EventRulesHelper picks rule messages, and the unit conversion in WeightConverter.
 * Tasks come from the Task helper, which wraps a protocol action dated relative to now for cow
 * number 1.
 */
using System;
using System.Globalization;
using System.Linq;
using Dranovex.Mobile.Application.Converters;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Tasks.Filters;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using Xunit;

namespace Dranovex.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// The first two constructor arguments are null; only the action type, protocol type, day
        /// offset and required flag change between cases.
        /// </summary>
        private static TaskItemViewModel Task(AnimalTaskType type, ProtocolType protocolType, int daysFromToday, bool required = false) =>
            new TaskItemViewModel(null, null, new ProtocolAction
            {
                ActionType = type, ProtocolType = protocolType, ActionDate = DateTimeOffset.Now.AddDays(daysFromToday), IsRequired = required
            }, new CowIndexViewModel(new CowIndex { CowNumber = 1 }, 0, false));

        [Fact]
        public void TaskFilters_KeepOnlyTasksThatPassEveryFilter()
        {
            // The composite passes a task only when every added filter passes it, and each of the
            // three rejected cases below fails exactly one filter.
            var filter = new FilterComposite();
            filter.Add(new FilterTaskType(TaskTypeOptions.Treatment));
            filter.Add(new FilterProtocolType(ProtocolTypeOptions.Reproduction));
            filter.Add(new FilterExcludeOverdue());

            Assert.True(filter.ApplyFilter(Task(AnimalTaskType.Treatment, ProtocolType.Reproduction, 0)));
            Assert.False(filter.ApplyFilter(Task(AnimalTaskType.TimedAI, ProtocolType.Reproduction, 0)));
            Assert.False(filter.ApplyFilter(Task(AnimalTaskType.Treatment, ProtocolType.Health, 0)));
            // A task due two days ago is overdue, so FilterExcludeOverdue rejects it even though
            // its type and protocol both match.
            Assert.False(filter.ApplyFilter(Task(AnimalTaskType.Treatment, ProtocolType.Reproduction, -2)));

            var other = new FilterTaskType(TaskTypeOptions.Other);
            // TreatQuarter counts under the Other task-type option, while TimedAI does not.
            Assert.True(other.ApplyFilter(Task(AnimalTaskType.TreatQuarter, ProtocolType.Other, 0)));
            Assert.False(other.ApplyFilter(Task(AnimalTaskType.TimedAI, ProtocolType.Other, 0)));
            // A task built with required left at false fails FilterRequired.
            Assert.False(new FilterRequired().ApplyFilter(Task(AnimalTaskType.TimedAI, ProtocolType.Other, 0)));
        }

        [Fact]
        public void EventRulesHelper_ShowsTheFirstErrorBeforeAnyWarning()
        {
            var result = new EventChangeResult("12");
            result.Warnings.Add(DCRuleKey.AnimalRecentlyBred);
            var helper = new EventRulesHelper();
            var cow = new Cow { CowNumber = 12, DaysSinceLastHeat = 3 };

            // With only a warning recorded, the warning's message is returned.
            Assert.Equal("Animal recently bred.", helper.GetSanityCheckRuleMessage(result, cow));
            result.Errors.Add(DCRuleKey.AnimalIdInUse);
            // Once an error is also recorded, it wins over the earlier warning.
            Assert.Equal("ID already in use.", helper.GetSanityCheckRuleMessage(result, cow));
            // A key with no message falls back to the same text as the Failed status.
            Assert.Equal(helper.GetErrorMessage(ProcessChangesStatus.Failed.ToString()), helper.GetErrorMessage("no such key"));
        }

        [Fact]
        public void WeightConverter_ShowsPoundsInKilogramsForMetricUsers()
        {
            var converter = new WeightConverter();
            // The new UserViewModel is discarded, yet the converter's output changes, so the
            // converter follows the units of the most recently constructed user.
            new UserViewModel(new User { Details = new DetailedUser { Units = MeasurementSystemType.Metric } });
            // 100 pounds at 0.45359237 kg per pound gives 45.359237 kg.
            Assert.Equal(45.359237m, converter.Convert(100m, typeof(decimal), null, CultureInfo.InvariantCulture));
            new UserViewModel(new User { Details = new DetailedUser { Units = MeasurementSystemType.Imperial } });
            // For imperial users the value passes through unchanged.
            Assert.Equal(100m, converter.Convert(100m, typeof(decimal), null, CultureInfo.InvariantCulture));
        }
    }
}
