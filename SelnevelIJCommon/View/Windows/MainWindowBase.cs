using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// The wizard's window: shows one screen at a time in <see cref="PageContentBase"/>, its popups in
    /// <see cref="PopupContentBase"/>, and moves between screens as the screens' route navigators say.
    /// A screen's view is the view type named like its view model ("XxxViewModel" shows "XxxView"),
    /// looked up along the view model's base types and their type arguments.
    /// </summary>
    public class MainWindowBase : Window, IPopupHandler, INavigationHandler
    {
        /// <summary>
        /// View model type to the template of its view (null when it has none).
        /// </summary>
        private static readonly ConcurrentDictionary<Type, DataTemplate> viewTemplates = new ConcurrentDictionary<Type, DataTemplate>();

        /// <summary>
        /// The view types of the loaded assemblies by name.
        /// </summary>
        private static readonly Lazy<Dictionary<string, Type>> viewTypes = new Lazy<Dictionary<string, Type>>(() =>
            AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly =>
                {
                    try
                    {
                        return assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        return ex.Types.Where(t => t != null).ToArray();
                    }
                })
                .Where(t => typeof(FrameworkElement).IsAssignableFrom(t) && !t.IsAbstract)
                .GroupBy(t => t.Name)
                .ToDictionary(group => group.Key, group => group.First()));

        private readonly IViewModelFactory viewModelFactory;

        /// <summary>
        /// The screens shown so far, by view model name, with whether going back passes over each.
        /// </summary>
        private readonly List<KeyValuePair<string, bool>> backStack = new List<KeyValuePair<string, bool>>();

        private IViewModelBase currentViewModel;

        private string currentViewModelName;

        private bool isCloseRequested;

        private bool isProcessingPopupShown;

        private bool isExitButtonEnabled = true;

        public MainWindowBase(IViewModelFactory viewModelFactory)
        {
            this.viewModelFactory = viewModelFactory;
            ViewModelBase.ViewHandler = this;
            SourceInitialized += (sender, e) =>
            {
                SetWindowStyle();
                WindowStyler.SetCloseButtonEnabled(this, isExitButtonEnabled);
            };
        }

        /// <summary>
        /// Milliseconds a navigation process may run before the processing popup is shown.
        /// </summary>
        protected virtual int NotifyStartTime { get; set; } = 500;

        /// <summary>
        /// Milliseconds the processing popup stays at least.
        /// </summary>
        protected virtual int NotifyEndMinTime { get; set; } = 500;

        /// <summary>
        /// Where the screen's view model is shown (its view by template).
        /// </summary>
        public virtual ContentControl PageContentBase { get; set; }

        /// <summary>
        /// Where popups are shown.
        /// </summary>
        public virtual ContentControl PopupContentBase { get; set; }

        /// <summary>
        /// The layer between the screen and a popup that keeps focus off the screen.
        /// </summary>
        protected virtual Grid FocusGuardBase { get; set; }

        /// <summary>
        /// Leaves the current screen and shows the named one: creates its view model, shows its view,
        /// then runs its startup and what follows it.
        /// </summary>
        public virtual void Navigate(string nextViewModelName)
        {
            RunOnUIThread(() =>
            {
                currentViewModel?.Dispose();
                ClearPopup();

                var viewModel = viewModelFactory.CreateViewModel(nextViewModelName);
                currentViewModel = viewModel;
                currentViewModelName = nextViewModelName;
                backStack.Add(new KeyValuePair<string, bool>(nextViewModelName, viewModel.SkipBackState == SkipBackState.Skip));

                PageContentBase.ContentTemplate = FindViewTemplate(viewModel.GetType());
                PageContentBase.Content = viewModel;
                SetExitButtonEnabled(viewModel.ExitButtonState != ExitButtonState.Disabled);

                Task.Run(() => viewModel.OnNavigatedAsync()).ContinueWith(
                    task => CrossModelHandler.TraceLog($"{nextViewModelName} OnNavigatedAsync failed: {task.Exception}"),
                    TaskContinuationOptions.OnlyOnFaulted);
            });
        }

        /// <summary>
        /// Goes to the screen the current screen's route navigator names; a screen whose row names no
        /// navigator closes the window. Queued on the window's thread; the caller goes on at once.
        /// </summary>
        public void GoToNext()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var navigator = viewModelFactory.CreateRouteNavigator(currentViewModelName);
                if (navigator == null)
                {
                    CloseWindow();
                    return;
                }

                var nextViewModelName = navigator.GetNextViewModelName();
                if (string.IsNullOrEmpty(nextViewModelName))
                {
                    CrossModelHandler.TraceLog($"{currentViewModelName}: no next screen");
                    return;
                }

                Navigate(nextViewModelName);
            }));
        }

        /// <summary>
        /// Goes back to the last screen before the current one that going back does not pass over.
        /// Queued on the window's thread; the caller goes on at once.
        /// </summary>
        public void GoBack()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var previousIndex = backStack.Count < 2 ? -1 : backStack.FindLastIndex(backStack.Count - 2, backStack.Count - 1, entry => !entry.Value);
                if (previousIndex < 0)
                {
                    return;
                }

                var previousViewModelName = backStack[previousIndex].Key;
                backStack.RemoveRange(previousIndex, backStack.Count - previousIndex);
                Navigate(previousViewModelName);
            }));
        }

        /// <summary>
        /// Shows the processing popup when the process runs longer than <see cref="NotifyStartTime"/>,
        /// for at least <see cref="NotifyEndMinTime"/>.
        /// </summary>
        public async Task NotifyProcessingAsync(Task processTask)
        {
            if (await Task.WhenAny(processTask, Task.Delay(NotifyStartTime)).ConfigureAwait(false) == processTask)
            {
                return;
            }

            RunOnUIThread(() =>
            {
                ShowProcessingPopupDialog();
                isProcessingPopupShown = true;
            });
            try
            {
                await Task.WhenAll(processTask, Task.Delay(NotifyEndMinTime)).ConfigureAwait(false);
            }
            finally
            {
                RunOnUIThread(() =>
                {
                    if (isProcessingPopupShown)
                    {
                        HidePopupDialog();
                    }
                });
            }
        }

        /// <summary>
        /// Takes the popup down and gives the screen its exit button state back.
        /// </summary>
        public void HidePopupDialog()
        {
            RunOnUIThread(() =>
            {
                ClearPopup();
                if (currentViewModel != null)
                {
                    currentViewModel.IsPopupShow = false;
                    SetExitButtonEnabled(currentViewModel.ExitButtonState != ExitButtonState.Disabled);
                }
            });
        }

        /// <summary>
        /// Closes the window on a view model's request (not recorded as the user's exit).
        /// </summary>
        public void CloseWindow()
        {
            RunOnUIThread(() =>
            {
                isCloseRequested = true;
                Close();
            });
        }

        public void ShowWindow()
        {
            RunOnUIThread(Show);
        }

        public void HideWindow()
        {
            RunOnUIThread(Hide);
        }

        /// <summary>
        /// Sets the window's style once it has its handle.
        /// </summary>
        protected virtual void SetWindowStyle()
        {
        }

        /// <summary>
        /// Shows the popup that tells a navigation is being processed.
        /// </summary>
        protected virtual void ShowProcessingPopupDialog()
        {
        }

        /// <summary>
        /// Ends the screen as the window closes; a close the user asked for is recorded as a closing
        /// command in the screen's activity.
        /// </summary>
        protected void ExecuteExitCommand()
        {
            if (!isCloseRequested)
            {
                ActivityHistory.AddCommand(new ViewCommand("ExitCommand", ViewCommandType.ViewClosingCommand));
            }

            currentViewModel?.Dispose();
            currentViewModel = null;
        }

        /// <summary>
        /// Runs the action on the window's thread and waits for it.
        /// </summary>
        protected void RunOnUIThread(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Runs the function on the window's thread and returns its result.
        /// </summary>
        protected T RunOnUIThread<T>(Func<T> function)
        {
            return Dispatcher.CheckAccess() ? function() : Dispatcher.Invoke(function);
        }

        /// <summary>
        /// Disables the exit button until the popup is taken down or the next screen is shown.
        /// </summary>
        protected void DisableExitButton()
        {
            RunOnUIThread(() => SetExitButtonEnabled(false));
        }

        /// <summary>
        /// The template showing the view of a view model type: the first type named after the view
        /// model's name (or a base type's, or a type argument's) with "ViewModel" turned into "View".
        /// </summary>
        private static DataTemplate FindViewTemplate(Type viewModelType)
        {
            return viewTemplates.GetOrAdd(viewModelType, type =>
            {
                for (var candidate = type; candidate != null && candidate != typeof(ViewModelBase); candidate = candidate.BaseType)
                {
                    foreach (var name in new[] { candidate }.Concat(candidate.GetGenericArguments()).Select(t => t.Name))
                    {
                        if (name.EndsWith("ViewModel", StringComparison.Ordinal)
                            && viewTypes.Value.TryGetValue(name.Substring(0, name.Length - "Model".Length), out var viewType))
                        {
                            return new DataTemplate(type) { VisualTree = new FrameworkElementFactory(viewType) };
                        }
                    }
                }

                CrossModelHandler.TraceLog($"No view for {type.Name}");
                return null;
            });
        }

        private void ClearPopup()
        {
            isProcessingPopupShown = false;
            if (PopupContentBase != null)
            {
                PopupContentBase.Content = null;
            }

            if (FocusGuardBase != null)
            {
                FocusGuardBase.Background = null;
            }
        }

        private void SetExitButtonEnabled(bool isEnabled)
        {
            isExitButtonEnabled = isEnabled;
            WindowStyler.SetCloseButtonEnabled(this, isEnabled);
        }
    }
}
