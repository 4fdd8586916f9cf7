/*
 * Shows one event entry as a list row of up to fourteen cells, each with an icon, a title and a
 * subtitle, plus an index cell. The constructor injects the layout's views, gathers them into four
 * lists indexed alike, picks each used cell's icon and makes it visible, then builds MvvmCross
 * bindings whose kind per cell depends on that cell's item number. RefreshHolderActions attaches
 * click listeners for a given view model by the same cell positions. The order in the constructor
 * matters: the injected properties feed the lists, and both the lists and the stored view model
 * are read by the icon setup and the binding loop.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Cheeseknife;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Android.Adapters;
using Dranovex.Mobile.Android.Converters;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Adapters
{
    public class EventItemViewHolder : MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerViewHolder
    {
        /// <summary>
        /// Replaced in PrepareUIComponents; index i in each of the four lists refers to the same
        /// cell position, which is the same position in the view model's Cells.
        /// </summary>
        IList<LinearLayout> _cellViews = new List<LinearLayout>();
        IList<TextView> _cellLabelsSubtitle = new List<TextView>();
        IList<TextView> _cellLabels = new List<TextView>();
        IList<ImageView> _cellIcons = new List<ImageView>();

        #region ui components
        /// <summary>
        /// The index cell is outside the fourteen numbered cells; its label and background are
        /// bound to Index and ToBeProcessed at the end of the constructor.
        /// </summary>
        [InjectView(Resource.Id.view_2_event_entry_index)]
        public LinearLayout Cell_Index { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_index_value)]
        public TextView Label_Index { get; set; }

        /// <summary>
        /// Cells 1 to 14 map to view model cells 0 to 13 through the order used in
        /// PrepareUIComponents, not through their resource ids.
        /// </summary>
        [InjectView(Resource.Id.view_2_event_entry_1)]
        public LinearLayout Cell_1 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_2)]
        public LinearLayout Cell_2 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_3)]
        public LinearLayout Cell_3 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_4)]
        public LinearLayout Cell_4 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_5)]
        public LinearLayout Cell_5 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_6)]
        public LinearLayout Cell_6 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_7)]
        public LinearLayout Cell_7 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_8)]
        public LinearLayout Cell_8 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_9)]
        public LinearLayout Cell_9 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_10)]
        public LinearLayout Cell_10 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_11)]
        public LinearLayout Cell_11 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_12)]
        public LinearLayout Cell_12 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_13)]
        public LinearLayout Cell_13 { get; set; }
        [InjectView(Resource.Id.view_2_event_entry_14)]
        public LinearLayout Cell_14 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_1)]
        public TextView Label_1 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_1)]
        public TextView Label_subtitle_1 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_2)]
        public TextView Label_2 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_2)]
        public TextView Label_subtitle_2 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_3)]
        public TextView Label_3 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_3)]
        public TextView Label_subtitle_3 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_4)]
        public TextView Label_4 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_4)]
        public TextView Label_subtitle_4 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_5)]
        public TextView Label_5 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_5)]
        public TextView Label_subtitle_5 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_6)]
        public TextView Label_6 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_6)]
        public TextView Label_subtitle_6 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_7)]
        public TextView Label_7 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_7)]
        public TextView Label_subtitle_7 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_8)]
        public TextView Label_8 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_8)]
        public TextView Label_subtitle_8 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_9)]
        public TextView Label_9 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_9)]
        public TextView Label_subtitle_9 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_10)]
        public TextView Label_10 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_10)]
        public TextView Label_subtitle_10 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_11)]
        public TextView Label_11 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_11)]
        public TextView Label_subtitle_11 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_12)]
        public TextView Label_12 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_12)]
        public TextView Label_subtitle_12 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_13)]
        public TextView Label_13 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_13)]
        public TextView Label_subtitle_13 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_14)]
        public TextView Label_14 { get; set; }
        [InjectView(Resource.Id.view_2_event_label_subtitle_14)]
        public TextView Label_subtitle_14 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_1)]
        public ImageView Icon_1 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_2)]
        public ImageView Icon_2 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_3)]
        public ImageView Icon_3 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_4)]
        public ImageView Icon_4 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_5)]
        public ImageView Icon_5 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_6)]
        public ImageView Icon_6 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_7)]
        public ImageView Icon_7 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_8)]
        public ImageView Icon_8 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_9)]
        public ImageView Icon_9 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_10)]
        public ImageView Icon_10 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_11)]
        public ImageView Icon_11 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_12)]
        public ImageView Icon_12 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_13)]
        public ImageView Icon_13 { get; set; }
        [InjectView(Resource.Id.view_2_event_icon_14)]
        public ImageView Icon_14 { get; set; }
        #endregion

        /// <summary>
        /// Used only at construction to count cells, read their item numbers and choose icons; the
        /// bindings themselves are made against the holder's binding context, so which bindings
        /// exist is fixed by the cells this view model had when the holder was built.
        /// </summary>
        EventItemChangeViewModel _viewModel;

        /// <summary>
        /// Taken from the helper's shared instance and used for the tracking call in the
        /// constructor.
        /// </summary>
        private CustomPendoHelper _customPendoHelper;

        public EventItemViewHolder(View itemView, IMvxAndroidBindingContext context, EventItemChangeViewModel viewModel) : base(itemView, context)
        {
            // Fills every InjectView property from itemView; it must come before
            // PrepareUIComponents, which copies those properties into the cell lists.
            Cheeseknife.Inject(this, itemView);

            _customPendoHelper = CustomPendoHelper.Instance;
            // Must be set before PrepareUIComponents, which iterates this view model's Cells.
            _viewModel = viewModel;
            PrepareUIComponents();

            //Pendo Track Event
            _customPendoHelper.Track(PendoEvents.Event_CowCard_EventEntryList_Select);

            // Bindings collected in the set take effect only when Apply is called below.
            var set = this.CreateBindingSet<EventItemViewHolder, EventItemChangeViewModel>();
            // Cells may hold at most fourteen entries here, because each index i reads the
            // fourteen-entry lists without a bounds check.
            for (int i = 0; i < _viewModel.Cells.Count; i++)
            {
                // A cell whose item number is None gets only its title, formatted through the
                // converter with the "BoldAndUnderline" parameter; it receives no subtitle, color,
                // enabled or background binding.
                if (_viewModel.Cells[i].ItemNumber == StandardItemNumber.None)
                {
                    set.Bind(_cellLabels[i]).For("TextFormatted").To(vm => vm.Cells[i].Title)
                        .WithConversion<StringToFormattedTextConverter>("BoldAndUnderline");
                }
                else
                {
                    // Other cells show Title in the main label and SubTitle in the subtitle label.
                    set.Bind(_cellLabels[i]).To(vm => vm.Cells[i].Title);
                    set.Bind(_cellLabelsSubtitle[i]).To(vm => vm.Cells[i].SubTitle);
                    // Subtitle visibility follows IsModified through the view-state converter,
                    // passed the "gone" parameter.
                    set.Bind(_cellLabelsSubtitle[i]).For(v => v.Visibility).To(vm => vm.Cells[i].IsModified)
                    .WithConversion<BoolToViewStateConverter>("gone");
                    // The title's text color also follows IsModified, so a modified cell changes
                    // both its subtitle visibility and its title color.
                    set.Bind(_cellLabels[i]).For("TextColor").To(vm => vm.Cells[i].IsModified).WithConversion<EventEntryItemValueConverter>();
                    // Enabled follows IsEnabled on the cell's outer layout.
                    set.Bind(_cellViews[i]).For("Enabled").To(vm => vm.Cells[i].IsEnabled);
                    // Only StruggleDetGradeLevel cells get a background color, chosen from
                    // IsToday.
                    if (_viewModel.Cells[i].ItemNumber == StandardItemNumber.StruggleDetGradeLevel)
                    {
                        set.Bind(_cellViews[i]).For("BackgroundColor").To(vm => vm.Cells[i].IsToday).WithConversion<EventEntryItemToDateColorConverter>();
                    }
                }
            }

            // Index text and both index colors are bound once per holder, whatever the cell count.
            set.Bind(Label_Index).To(vm => vm.Index);
            set.Bind(Label_Index).For("TextColor").To(vm => vm.ToBeProcessed).WithConversion<EventEntryItemToIndexLabelColorConverter>();
            set.Bind(Cell_Index).For("BackgroundColor").To(vm => vm.ToBeProcessed).WithConversion<EventEntryItemToIndexColorConverter>();
            set.Apply();
        }

        /// <summary>
        /// Sets a fresh listener on each cell position for the given view model and cell Id,
        /// replacing any listener set before. For a view model with three cells, positions 0 to 2
        /// get new listeners and positions 3 to 13 keep whatever they had. More than fourteen cells
        /// would index past _cellViews.
        /// </summary>
        public void RefreshHolderActions(EventItemChangeViewModel viewModel)
        {
            var i = 0;
            foreach (var cell in viewModel.Cells)
            {
                _cellViews[i].SetOnClickListener(new OnClickCellListener(viewModel, cell.Id));
                i++;
            }
        }

        /// <summary>
        /// Builds the lists in 1 to 14 order, then for each view model cell sets its icon and makes
        /// its layout visible; cells beyond the count are left as they are, not hidden here.
        /// </summary>
        private void PrepareUIComponents()
        {
            _cellViews = new List<LinearLayout> { Cell_1, Cell_2, Cell_3, Cell_4, Cell_5, Cell_6, Cell_7, Cell_8, Cell_9, Cell_10, Cell_11, Cell_12, Cell_13, Cell_14 };
            _cellLabels = new List<TextView> { Label_1, Label_2, Label_3, Label_4, Label_5, Label_6, Label_7, Label_8, Label_9, Label_10, Label_11, Label_12, Label_13, Label_14 };
            _cellLabelsSubtitle = new List<TextView> { Label_subtitle_1, Label_subtitle_2, Label_subtitle_3, Label_subtitle_4, Label_subtitle_5, Label_subtitle_6, Label_subtitle_7, Label_subtitle_8, Label_subtitle_9, Label_subtitle_10, Label_subtitle_11, Label_subtitle_12, Label_subtitle_13, Label_subtitle_14 };
            _cellIcons = new List<ImageView> { Icon_1, Icon_2, Icon_3, Icon_4, Icon_5, Icon_6, Icon_7, Icon_8, Icon_9, Icon_10, Icon_11, Icon_12, Icon_13, Icon_14 };
            var i = 0;
            foreach (var cell in _viewModel.Cells)
            {
                // The guard stops a view model with more than fourteen cells from reading past the
                // lists; extra cells simply get no icon.
                if (i < _cellIcons.Count && i < _cellViews.Count)
                {
                    //set image
                    var imageSrc = GetImageForOption(cell.ItemNumber, cell.EntryType, cell.ValueType, cell.IsProtocol);
                    // The drawable comes from the cell's item number, entry type, value type and
                    // protocol flag through GetImageForOption.
                    _cellIcons[i].SetImageResource(imageSrc);
                    _cellViews[i].Visibility = ViewStates.Visible;
                }
                i++;
            }
        }

        /// <summary>
        /// Returns a drawable resource id. The protocol flag wins over everything; after that the
        /// entry type decides, with the value type consulted only for single-select entries and the
        /// item number only for notes. For example, a Note with TemperatureValueHundredth gives the
        /// temperature icon, a single-select with Array gives the number icon, and any cell with
        /// isProtocol true gives the task icon.
        /// </summary>
        int GetImageForOption(StandardItemNumber itemNumber, ItemEntryType entryType, ItemValueType valueType, bool isProtocol = false)
        {
            if (isProtocol)
            {
                return Resource.Drawable.icon_draw_icon_task;
            }

            switch (entryType)
            {
                //single select
                case ItemEntryType.ValueSingleSelect:
                    // For single-select entries the value type picks the icon, and the item number
                    // is ignored.
                    switch (valueType)
                    {
                        case ItemValueType.String_Base64:
                            return Resource.Drawable.icon_select_flag22;
                        case ItemValueType.Array:
                        case ItemValueType.Integer:
                        case ItemValueType.Decimal:
                            return Resource.Drawable.icon_select_draw_icon_number;
                        case ItemValueType.DateTime:
                            return Resource.Drawable.icon_select_draw_icon_calendar;

                        // Every single-select value type not listed above, strings included, gets
                        // the letter icon.
                        default:
                            return Resource.Drawable.icon_select_draw_icon_letter;
                    }
                case ItemEntryType.AddImage:
                    return Resource.Drawable.icon_add_draw_icon_camera;
                //step
                case ItemEntryType.Step:
                case ItemEntryType.DoubleStep:
                    return Resource.Drawable.icon_step_draw_icon_stepper;
                //note
                case ItemEntryType.Note:
                    // Notes pick their icon by item number; two temperature item numbers share one
                    // icon.
                    switch (itemNumber)
                    {
                        case StandardItemNumber.TemperatureValue:
                        case StandardItemNumber.TemperatureValueHundredth:
                            return Resource.Drawable.icon_note_temperature;
                        case StandardItemNumber.ObstKeyId:
                            return Resource.Drawable.icon_note_obst_key_id;
                        case StandardItemNumber.ClinicalLocalization:
                            return Resource.Drawable.icon_note_clinical_localization;
                        case StandardItemNumber.BiopsyKeyID:
                            return Resource.Drawable.icon_note_biopsy_key_id;
                        case StandardItemNumber.AnimalSpokenText:
                            return Resource.Drawable.icon_note_animal_spoken_text;
                        case StandardItemNumber.ObstInducerType:
                            return Resource.Drawable.icon_note_obst_inducer_type;
                        case StandardItemNumber.CalvingPerson:
                            return Resource.Drawable.icon_note_calving_person;
                        case StandardItemNumber.NOTE:
                            return Resource.Drawable.icon_note_note;
                        // A note with any other item number gets the tools icon.
                        default:
                            return Resource.Drawable.icon_note_draw_icon_tools;
                    }
                //Timer
                case ItemEntryType.Timer:
                    return Resource.Drawable.icon_timer_stop;

                //extra items
                //DateSelect
                case ItemEntryType.DateSelect:
                    return Resource.Drawable.icon_date_select_draw_icon_calendar;

                //PregnancyDetermination
                case ItemEntryType.PregnancyRateDetermination:
                    // Pregnancy rate determination entries reuse the same drawable as ObstKeyId
                    // notes.
                    return Resource.Drawable.icon_note_obst_key_id;

                //IDReader
                case ItemEntryType.IDReader:
                    return Resource.Drawable.icon_id_reader_draw_icon_ear2;

                // Any entry type not listed above, such as a value type combination outside these
                // cases, gets the pointer icon.
                default:
                    return Resource.Drawable.icon_default_draw_icon_pointer;
            }
        }


    }
}
