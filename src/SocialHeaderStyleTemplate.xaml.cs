/*
 * Header view with bindable text and icon text, mirrored into the HeaderLabel and HeaderIcon
 * elements from its XAML. Each bindable property's changing callback routes the new value through
 * the matching CLR setter. That setter stores the value and writes it into the label, so values
 * set through bindings and values set in code both reach the screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class SocialHeaderStyleTemplate : ContentView
    {

        /// <summary>
        /// Defaults to an empty string; the callback runs before the stored value changes and
        /// forwards the new value to the Text setter.
        /// </summary>
        public static BindableProperty TextProperty =
            BindableProperty.Create("Header", typeof(string), typeof(SocialHeaderStyleTemplate), string.Empty, propertyChanging: (bindable, oldValue, newValue) =>
            {
                var selectedItem = (SocialHeaderStyleTemplate)bindable;

                selectedItem.Text = (string)newValue;
            });

        /// <summary>
        /// Same pattern as TextProperty, forwarding each new value to the IconText setter so
        /// HeaderIcon is updated.
        /// </summary>
        public static BindableProperty IconTextProperty =
        BindableProperty.Create(nameof(IconText), typeof(string), typeof(SocialHeaderStyleTemplate), string.Empty, propertyChanging: (bindable, oldValue, newValue) =>
        {
            var selectedItem = (SocialHeaderStyleTemplate)bindable;

            selectedItem.IconText = (string)newValue;
        });


        public SocialHeaderStyleTemplate()
        {
            InitializeComponent();
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
                // HeaderLabel is created by InitializeComponent, so this setter must not run
                // before construction completes.
                this.HeaderLabel.Text = value;
            }
        }

        public string IconText
        {
            get
            {
                return (string)GetValue(IconTextProperty);
            }
            set
            {
                SetValue(IconTextProperty, value);
                // HeaderIcon likewise exists only after InitializeComponent has run.
                this.HeaderIcon.Text = value;
            }
        }

    }
}
