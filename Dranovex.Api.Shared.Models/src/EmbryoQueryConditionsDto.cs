/*
 * Builds the embryo query string from the base query string, optional transfer date bounds and
 * several integer lists. Each list value becomes its own key=value pair, so a Grade of [1, 2]
 * gives grade=1&grade=2. The fragments are joined with ampersands, and blank ones are dropped
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Api.Shared.Models
{
    public class EmbryoQueryConditionsDto : BaseQueryDto
    {
        public DateTimeOffset? FromTransferDate { get; set; }
        public DateTimeOffset? ToTransferDate { get; set; }
        public List<int> Grade { get; set; }
        public List<int> Stage { get; set; }
        public List<int> Storage { get; set; }
        public List<int> RecoveryType { get; set; }
        public List<int> Method { get; set; }

        public override string AsQueryString()
        {
            // A null base result becomes empty, so the filter at the end removes it instead of the
            // join writing a null fragment.
            var baseQs = base.AsQueryString() ?? string.Empty;
            // Both dates use the round-trip "o" format, which contains colons and possibly a plus
            // sign, so each value is escaped.
            var transDate = FromTransferDate != null ? $@"fromTransferDate={Uri.EscapeDataString(FromTransferDate?.ToString("o"))}" : string.Empty;
            var toTransDate = ToTransferDate != null ? $@"toTransferDate={Uri.EscapeDataString(ToTransferDate?.ToString("o"))}" : string.Empty;
            var grades = Grade?.Select(i => $"grade={i}") ?? Enumerable.Empty<string>();
            var stages = Stage?.Select(i => $"stage={i}") ?? Enumerable.Empty<string>();
            var storages = Storage?.Select(i => $"storage={i}") ?? Enumerable.Empty<string>();
            var recoveryTypes = RecoveryType?.Select(i => $"recoveryType={i}") ?? Enumerable.Empty<string>();
            var methods = Method?.Select(i => $"method={i}") ?? Enumerable.Empty<string>();

            IEnumerable<string> parameters = new[] {
                baseQs, transDate, toTransDate,
                string.Join("&", grades), string.Join("&", stages), string.Join("&", storages),
                string.Join("&", recoveryTypes), string.Join("&", methods)
            };

            // Null or empty lists join to empty strings, and this filter drops them so that no
            // doubled ampersands appear.
            return string.Join("&", parameters.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
