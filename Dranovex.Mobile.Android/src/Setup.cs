/*
 * Configures the MvvmCross Android app-compat startup for the shared App class: it picks console
 * logging, fills the IoC container, and registers the value converters and custom target bindings
 * that layout binding expressions look up by name. InitializeIoC registers the MorpheusPresenter
 * factory that CreateViewPresenter later resolves, along with Android services taken from
 * ApplicationContext. FillValueConverters maps each string name to a converter instance, and
 * FillTargetFactories maps a view type and property name to a binding class built per view. Every
 * override calls its base first, so framework defaults are in place before these entries are added
 * or replaced.
 */
using System;
using Android.Content;
using Android.Views.InputMethods;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Presenters;
using Dranovex.Mobile.Android.Converters;
using Dranovex.Mobile.Android.Extensions;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.Converters;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Android
{
    public class Setup : MvxAppCompatSetup<Application.App>
    {
        /// <summary>
        /// MvvmCross log output is sent to the console provider.
        /// </summary>
        public override MvxLogProviderType GetDefaultLogProviderType() => MvxLogProviderType.Console;

        /// <summary>
        /// The presenter comes from the container rather than being built here, so the factory
        /// registered in InitializeIoC decides how it is constructed, and resolving fails if that
        /// registration has not run.
        /// </summary>
        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return Mvx.IoCProvider.Resolve<MorpheusPresenter>();
        }
        
        protected override void InitializeIoC()
        {
            // The base call runs first so the framework's container setup is done before the
            // registrations below are added.
            base.InitializeIoC();
            
            // A factory registration: each resolve of MorpheusPresenter runs the lambda and builds
            // a presenter over AndroidViewAssemblies.
            Mvx.IoCProvider.RegisterType<MorpheusPresenter>(() =>
            {
                return new MorpheusPresenter(AndroidViewAssemblies);
            });
            
            // Registered under ContextWrapper, the lambda's return type; the as-cast gives null
            // instead of throwing if the application context is not a ContextWrapper.
            Mvx.IoCProvider.RegisterType(() => ApplicationContext as ContextWrapper);
            
            // The keyboard service is looked up from the application context on each resolve; if
            // the returned service is not an InputMethodManager, the cast yields null.
            Mvx.IoCProvider.RegisterType(() => ApplicationContext.GetSystemService(Context.InputMethodService) as InputMethodManager);
            
            // Infrastructure registrations that need the application context are added before the
            // application-layer ones, with the second extension called on whatever the first
            // returns.
            Mvx.IoCProvider.RegisterInfrastructureDependencies(ApplicationContext).RegisterApplicationDependencies();
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            // Base converters are registered first; AddOrOverwrite then replaces any entry with
            // the same name, so a name used both by the framework and here resolves to the
            // instance below.
            base.FillValueConverters(registry);
            // This name must match the converter name that LocalizedResourceBindingParser writes
            // into every binding it parses, otherwise those bindings would refer to an
            // unregistered converter.
            registry.AddOrOverwrite("LocalizedResourceConverter", new LocalizedResourceConverter());
            registry.AddOrOverwrite("DateToStringConverter", new DateToStringConverter());
            registry.AddOrOverwrite("OptionMenuToDrawableId", new OptionMenuToDrawableId());
            registry.AddOrOverwrite("IntToViewStateConverter", new IntToViewStateConverter());
            registry.AddOrOverwrite("BoolToViewStateConverter", new BoolToViewStateConverter());
            registry.AddOrOverwrite("BoolToMilkAlertDrawableId", new BoolToMilkAlertDrawableId());
            registry.AddOrOverwrite("BoolToMeatAlertDrawableId", new BoolToMeatAlertDrawableId());
            registry.AddOrOverwrite("ByteArrayToImageConverter", new ByteArrayToImageConverter());
            registry.AddOrOverwrite("CowToDrawableId", new CowToDrawableId());

            registry.AddOrOverwrite("EmptyStringToNullConverter", new EmptyStringToNullConverter());
            registry.AddOrOverwrite("StringToViewStateConverter", new StringToViewStateConverter());
            registry.AddOrOverwrite("MyAccountMenuToTitleString", new MyAccountMenuToTitleString());
            registry.AddOrOverwrite("CowSearchResultConverter", new CowSearchResultConverter());
            registry.AddOrOverwrite("CowSearchTaskResultConverter", new CowSearchTaskResultConverter());
            registry.AddOrOverwrite("MyAccountMenuToDrawableId", new MyAccountMenuToDrawableId());
            // The navigation service is resolved once, here, while converters are filled, so it
            // must already be registered in the container by then; the single converter instance
            // registered under this name is built with it.
            registry.AddOrOverwrite("DateToFormattedStringConverter", new DateToFormattedStringConverter(Mvx.IoCProvider.Resolve<IMorpheusNavigationService>()));
            registry.AddOrOverwrite("DateToFormattedStringTimeZoneUnawareConverter", new DateToFormattedStringTimeZoneUnawareConverter());
            registry.AddOrOverwrite("StringToCharByPosition", new StringToCharByPosition());
            registry.AddOrOverwrite("BoolToAlphaConverter", new BoolToAlphaConverter());
            registry.AddOrOverwrite("PrevLactToColorConverter", new PrevLactToColorConverter());

            registry.AddOrOverwrite("StringListToFormattedTextConverter", new StringListToFormattedTextConverter());
            registry.AddOrOverwrite("StringToFormattedTextConverter", new StringToFormattedTextConverter());
            registry.AddOrOverwrite("EstimatedValueToHatchCrossConverter", new EstimatedValueToHatchCrossConverter());
            // This and SelectedRowToDrawableConverter below are the only converters constructed
            // with ApplicationContext, taken once when the registry is filled.
            registry.AddOrOverwrite("DairyAccessToDrawableConverter", new DairyAccessToDrawableConverter(ApplicationContext));
            registry.AddOrOverwrite("PhoneNumberConverter", new PhoneNumberConverter());
            registry.AddOrOverwrite("MvxToNativeColorConverter", new MvxToNativeColorConverter());
            registry.AddOrOverwrite("FloatToIntConverter", new FloatToIntConverter());
            registry.AddOrOverwrite("WeightConverter", new WeightConverter());
            registry.AddOrOverwrite("SelectedRowToDrawableConverter", new SelectedRowToDrawableConverter(ApplicationContext));
            
            registry.AddOrOverwrite("WorklistAnimalItemToValueConverter", new WorklistAnimalItemToValueConverter());
            registry.AddOrOverwrite("WorklistAnimalItemToNameConverter", new WorklistAnimalItemToNameConverter());
            registry.AddOrOverwrite("WorklistAnimalStatusToDrawableId", new WorklistAnimalStatusToDrawableId());
            registry.AddOrOverwrite("AddAnimalItemToNameConverter", new AddAnimalItemToNameConverter());
            registry.AddOrOverwrite("AddAnimalItemToValueConverter", new AddAnimalItemToValueConverter());
            registry.AddOrOverwrite("BoolToEditTextInputType", new BoolToEditTextInputType());
            registry.AddOrOverwrite("EmptyStringConverter", new EmptyStringConverter());
            registry.AddOrOverwrite("CanNextCowCardToDrawable", new CanNextCowCardToDrawable());
            registry.AddOrOverwrite("CanPrevCowCardToDrawable", new CanPrevCowCardToDrawable());
            registry.AddOrOverwrite("BoolToColorConverter", new BoolToColorConverter());
            registry.AddOrOverwrite("TruncateStringConverter", new TruncateStringConverter());
            registry.AddOrOverwrite("EventEntryItemValueConverter", new EventEntryItemValueConverter());
            registry.AddOrOverwrite("EventEntryItemToIndexColorConverter", new EventEntryItemToIndexColorConverter());
            // A second name bound to a separate instance of the same
            // EventEntryItemToIndexColorConverter class used on the line above.
            registry.AddOrOverwrite("EventEntryItemToIndexLabelColorConverter", new EventEntryItemToIndexColorConverter());
            registry.AddOrOverwrite("ValueTypeEditTextToInputType", new ValueTypeEditTextToInputType());
            registry.AddOrOverwrite("PenCorrectionItemToDrawableId", new PenCorrectionItemToDrawableId());
            registry.AddOrOverwrite("WorklistTypeToDrawableId", new WorklistTypeToDrawableId());
            registry.AddOrOverwrite("EventsToStringConverter", new EventsToStringConverter());
            registry.AddOrOverwrite("GoToPenStringConverter", new GoToPenStringConverter());
            registry.AddOrOverwrite("ProtocolStatusToDrawable", new ProtocolStatusToDrawable());
            registry.AddOrOverwrite("HospitalProtocolStatusColorConverter", new HospitalProtocolStatusColorConverter());
            registry.AddOrOverwrite("PillSelectedColorConverter", new PillSelectedColorConverter());
            registry.AddOrOverwrite("TaskAnimalStatusToColorConverter", new TaskAnimalStatusToColorConverter());
            registry.AddOrOverwrite("TaskStatusCowcardToDrawable", new TaskStatusCowcardToDrawable());
            registry.AddOrOverwrite("TaskAnimalCellStatusToDrawableIdConverter", new TaskAnimalCellStatusToDrawableIdConverter());
            registry.AddOrOverwrite("TaskAnimalSelectionStatusToColorConverter", new TaskAnimalSelectionStatusToColorConverter());
            registry.AddOrOverwrite("TaskTypeToDrawableBackdrop", new TaskTypeToDrawableBackdrop());
            registry.AddOrOverwrite("TaskDateStatusToDrawable", new TaskDateStatusToDrawable());
            registry.AddOrOverwrite("TaskRequiredToDrawableConverter", new TaskRequiredToDrawableConverter());
            registry.AddOrOverwrite("TaskRequiredCellToDrawableConverter", new TaskRequiredCellToDrawableConverter());
            registry.AddOrOverwrite("ProgressToDrawableCoverter", new ProgressToDrawableCoverter());
            registry.AddOrOverwrite("IsSelectedToCellColorConverter", new IsSelectedToCellColorConverter()); 
            registry.AddOrOverwrite("IsSelectedTextviewToCellColorConverter", new IsSelectedTextviewToCellColorConverter()); 
            registry.AddOrOverwrite("TaskAnimalStatusToBackgroundColorConverter", new TaskAnimalStatusToBackgroundColorConverter());
            registry.AddOrOverwrite("TaskResumeToDrawableConverter", new TaskResumeToDrawableConverter());
            registry.AddOrOverwrite("TaskBackdropStatusToDrawableConverter", new TaskBackdropStatusToDrawableConverter());
	        registry.AddOrOverwrite("TaskAnimalStatusBDToColorConverter", new TaskAnimalStatusBDToColorConverter());
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Base factories are registered first; each factory below pairs a view type with a
            // binding property name, and its lambda builds a new target binding for each bound
            // view of that type.
            base.FillTargetFactories(registry);

            // Width, Background, TextColor and TextStyle are separate names on TextView, each with
            // its own binding class.
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.TextView>("Width", (target) => new TextViewWidthTargetBinding(target)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.LinearLayout>("Enabled", (target) => new LinearLayoutTargetBinding(target)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.Button>("CustomButton", (button) => new CustomButtonTargetBinding(button)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.TextView>("Background", (textView) => new TextViewBackgroundTargetBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.ImageView>("Tint", imageView => new ImageViewTintTargetBinding(imageView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.TextView>("TextColor", (textView) => new TextColorBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.TextView>("TextStyle", (target) => new TextStyleBinding(target)));
            // BackgroundDrawableId is registered here for LinearLayout and again below for
            // ConstraintLayout, each with its own binding class, so which one applies depends on
            // the type of the bound view.
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.LinearLayout>("BackgroundDrawableId", (target) => new CustomLinearDrawableTargetBinding(target)));
            registry.RegisterFactory(new MvxCustomBindingFactory<global::Android.Widget.ProgressBar>("ProgressDrawable", (target) => new CustomProgressBarDrawableTargetBinding(target)));
            registry.RegisterFactory(new MvxCustomBindingFactory<AndroidX.ConstraintLayout.Widget.ConstraintLayout>("BackgroundDrawableId", (target) => new CustomConstraintLayoutDrawableTargetBinding(target)));
        }
    }
}
