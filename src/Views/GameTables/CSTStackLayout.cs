/*
 * Shows one view per PlayerCards item in a horizontal row, each built from the ItemContent
 * template with the item as its binding context. Assigning a new ItemsSource triggers a static
 * property-changed callback, which rebuilds all children on the main thread. CreateMessaginCenter
 * subscribes to the "ChangeTopHeader" message, which reloads ItemsSource from App.PlayerCardsList.
 * Dispose removes that subscription and clears both properties.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    [Xamarin.Forms.ContentProperty("ItemContent")]
    public class CSTStackLayout : StackLayout, IDisposable
    {
        public static readonly BindableProperty ItemContentProperty =
      BindableProperty.Create("ItemContent", typeof(DataTemplate), typeof(CSTStackLayout), null);

        /// <summary>
        /// Only assigning a different collection runs the rebuild callback.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(
            nameof(ItemsSource),
            typeof(ObservableCollection<PlayerCards>),
            typeof(CSTStackLayout),
            null, BindingMode.OneWay, propertyChanged: GetEnumerator);

        public CSTStackLayout()
        {
            HorizontalOptions = LayoutOptions.Start;
            Orientation = StackOrientation.Horizontal;
        }
        public void CreateMessaginCenter()
        {

            try
            {
                // The subscription is keyed on this layout, and each call adds
                // another handler.
                MessagingCenter.Subscribe<App>(this, "ChangeTopHeader", (sender) =>
                {
                    try
                    {
                        // Nulling first forces a change notification when App.PlayerCardsList is
                        // the same instance already bound, because assigning an equal value raises
                        // no callback. This queues a clear and then a full rebuild.
                        if (ItemsSource != null)
                        {
                            ItemsSource = null;
                        }


                        ItemsSource = App.PlayerCardsList;
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error CSTSTACKLAOUT GetEnumerator " + ex.Message.ToString());
                    }

                });
            }
            catch (Exception ex)
            {
            }
        }
        public DataTemplate ItemContent
        {
            get => (DataTemplate)GetValue(ItemContentProperty);
            set => SetValue(ItemContentProperty, value);
        }

        public ObservableCollection<PlayerCards> ItemsSource
        {
            get => (ObservableCollection<PlayerCards>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        /// <summary>
        /// Returns null when no template is set or when creating the view throws.
        /// </summary>
        protected virtual View ViewFor(object item)
        {
            View view = null;
            try
            {
                if (ItemContent != null)
                {
                    object newView = ItemContent.CreateContent();
                    // The template may produce a plain View or a ViewCell; for a ViewCell, its
                    // inner View is added to the row.
                    view =
              newView is View ? newView as View : ((ViewCell)newView).View;
                    view.BindingContext = item;
                }
               


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTSTACKLAOUT ViewFor " + ex.Message.ToString() + ex.StackTrace);
            }

            return view;
        }

        private static void GetEnumerator(BindableObject bindable, object oldValue, object newValue)
        {
            CSTStackLayout control = null;
            try
            {
                 control = bindable as CSTStackLayout;
                if (control == null)
                {
                    return;
                }
                // The rebuild is queued rather than run inline, so it may run after the property
                // has changed again. Each queued action rebuilds from the newValue it captured.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {

                        // Children are cleared before the null check, so setting ItemsSource to
                        // null empties the row.
                        control.Children.Clear();
                        // Any ICollection can be enumerated here; for example, a list of three
                        // PlayerCards gives three children, in list order.
                        var collection = (ICollection)newValue;
                        if (collection == null) return;
                        foreach (var item in collection)
                        {
                                control.Children.Add(control.ViewFor(item));
                        }
                    }

                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error CSTSTACKLAOUT GetEnumerator[INNER] " + ex.Message.ToString());
                    }

                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTSTACKLAOUT GetEnumerator " + ex.Message.ToString());
            }
        }
        ~CSTStackLayout()
        {
            Dispose();
        }

    
        /// <summary>
        /// Setting ItemsSource to null here fires the callback, which queues a clear of the
        /// children.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                MessagingCenter.Unsubscribe<App>(this, "ChangeTopHeader");
                ItemContent = null;
                ItemsSource = null;

            }
            catch (Exception ex)
            {

            }
        }

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
