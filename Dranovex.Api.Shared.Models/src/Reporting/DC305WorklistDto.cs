/*
 * Worklist payload holding its name, description, commands, date and type, plus the items and cows
 * it refers to.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DC305WorklistDto
{
    public DateTimeOffset CreatedAt { get; set; }

    public string ListName { get; set; }
    public string ListDescription { get; set; }
    public string ListCommand { get; set; }
    public DateTimeOffset ListDate { get; set; }
    public WorklistType ListType { get; set; }
    public string OnDoneCommand { get; set; }
    public string PostProcessCommand { get; set; }
    /// <summary>
    /// Left null unless set, while the two lists below start empty, so readers must check this
    /// array but can enumerate the lists directly.
    /// </summary>
    public int[] DisplayedItems { get; set; }

    public List<WorklistItem> ReferencedItems { get; set; } = new();
    public List<WorklistCowDto> DairyCows { get; set; } = new();
}
