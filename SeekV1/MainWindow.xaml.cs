/*
 * Collects job-search criteria from combo boxes, radio buttons and a keyword box, turns them into
 * a form-encoded query string, and opens the results in a new tab. Two lists of secondary combo
 * boxes are matched to the classification and location boxes by position. The index chosen in a
 * top-level box decides which secondary box is visible, and that box's selected tag supplies the
 * occupation or area value. The bad-list and favorite-list windows live on MainWindowContext and
 * are shown on demand with their text reloaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SeekV1.Properties;

namespace SeekV1
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Subclassification boxes, where position i belongs to item i of ClassificationComboBox,
        /// so the order of the Add calls defines the mapping.
        /// </summary>
        private readonly List<ComboBox> _comboBoxes = new List<ComboBox>();
        /// <summary>
        /// Area boxes, where position i belongs to item i of LocationComboBox, for example index 0
        /// maps to AllLocationsComboBox.
        /// </summary>
        private readonly List<ComboBox> _locationComboBoxes = new List<ComboBox>();

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the hidden boxes keep their layout space and the
        /// visible one does not shift other controls.
        /// </summary>
        private void HideAllComboxes()
        {
            foreach (var c in _comboBoxes)
                c.Visibility = Visibility.Hidden;
        }

        private void HideAllLocationComboxes()
        {
            foreach (var c in _locationComboBoxes)
                c.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The lists are filled here, before the top-level boxes get a selection. Setting
        /// ClassificationComboBox or LocationComboBox.SelectedIndex can raise SelectionChanged, and
        /// that handler indexes these lists. So each list must be complete before its top-level
        /// index is set below.
        /// </summary>
        private void MainWindow_OnInitialized(object sender, System.EventArgs e)
        {
            // These 31 entries must follow the item order of ClassificationComboBox. If that box
            // has more items, the selection handler and Seek index past the end and throw
            // ArgumentOutOfRangeException.
            _comboBoxes.Add(AllSubComboBox);
            _comboBoxes.Add(AccountingComboBox);
            _comboBoxes.Add(AdministrationOfficeSupportComboBox);
            _comboBoxes.Add(AdvertisingArtsMediaComboBox);
            _comboBoxes.Add(BankingFinancialServicesComboBox);
            _comboBoxes.Add(CcentreCustomerServiceComboBox);
            _comboBoxes.Add(CeoGeneralManagementComboBox);
            _comboBoxes.Add(CommunityServicesDevelopmentComboBox);
            _comboBoxes.Add(ConstructionComboBox);
            _comboBoxes.Add(ConsultingStrategyComboBox);
            _comboBoxes.Add(DesignArchitectureComboBox);
            _comboBoxes.Add(EducationTrainingComboBox);
            _comboBoxes.Add(EngineeringComboBox);
            _comboBoxes.Add(FarmingAnimalsConservationComboBox);
            _comboBoxes.Add(GovernmentDefenceComboBox);
            _comboBoxes.Add(HealthcareMedicalComboBox);
            _comboBoxes.Add(HospitalityTourismComboBox);
            _comboBoxes.Add(HumanResourcesRecruitmentComboBox);
            _comboBoxes.Add(InformationCommunicationTechnologyComboBox);
            _comboBoxes.Add(InsuranceSuperannuationComboBox);
            _comboBoxes.Add(LegalComboBox);
            _comboBoxes.Add(ManufacturingTransportLogisticsComboBox);
            _comboBoxes.Add(MarketingCommunicationsComboBox);
            _comboBoxes.Add(MiningEnergyComboBox);
            _comboBoxes.Add(RealEstatePropertyComboBox);
            _comboBoxes.Add(RetailConsumerProductsComboBox);
            _comboBoxes.Add(SalesComboBox);
            _comboBoxes.Add(ScienceTechnologyComboBox);
            _comboBoxes.Add(SelfEmploymentComboBox);
            _comboBoxes.Add(SportRecreationComboBox);
            _comboBoxes.Add(TradesServicesComboBox);
            // Each sub box starts on its first item, so SelectedItem is not null when Seek casts
            // it and reads its Tag.
            foreach (var c in _comboBoxes)
                c.SelectedIndex = 0;
            HideAllComboxes();
            ClassificationComboBox.SelectedIndex = 0;

            // These 44 entries must follow the item order of LocationComboBox, the same way the
            // classification list does.
            _locationComboBoxes.Add(AllLocationsComboBox);
            _locationComboBoxes.Add(AllAustraliaComboBox);
            _locationComboBoxes.Add(SydneyComboBox);
            _locationComboBoxes.Add(MelbourneComboBox);
            _locationComboBoxes.Add(BrisbaneComboBox);
            _locationComboBoxes.Add(GoldCoastComboBox);
            _locationComboBoxes.Add(PerthComboBox);
            _locationComboBoxes.Add(AdelaideComboBox);
            _locationComboBoxes.Add(HobartComboBox);
            _locationComboBoxes.Add(DarwinComboBox);
            _locationComboBoxes.Add(CanberraComboBox);
            _locationComboBoxes.Add(NswComboBox);
            _locationComboBoxes.Add(VicComboBox);
            _locationComboBoxes.Add(QldComboBox);
            _locationComboBoxes.Add(WaComboBox);
            _locationComboBoxes.Add(SaComboBox);
            _locationComboBoxes.Add(TasComboBox);
            _locationComboBoxes.Add(ActComboBox);
            _locationComboBoxes.Add(NtComboBox);
            _locationComboBoxes.Add(AllNewZealandComboBox);
            _locationComboBoxes.Add(AucklandComboBox);
            _locationComboBoxes.Add(NorthlandComboBox);
            _locationComboBoxes.Add(WaikatoComboBox);
            _locationComboBoxes.Add(BayofPlentyComboBox);
            _locationComboBoxes.Add(GisborneComboBox);
            _locationComboBoxes.Add(HawkesBayComboBox);
            _locationComboBoxes.Add(TaranakiComboBox);
            _locationComboBoxes.Add(ManawatuComboBox);
            _locationComboBoxes.Add(WellingtonComboBox);
            _locationComboBoxes.Add(TasmanComboBox);
            _locationComboBoxes.Add(MarlboroughComboBox);
            _locationComboBoxes.Add(CanterburyComboBox);
            _locationComboBoxes.Add(OtagoComboBox);
            _locationComboBoxes.Add(WestCoastComboBox);
            _locationComboBoxes.Add(SouthlandComboBox);
            _locationComboBoxes.Add(AllUkAndIrelandComboBox);
            _locationComboBoxes.Add(LondonComboBox);
            _locationComboBoxes.Add(RestoftheUkComboBox);
            _locationComboBoxes.Add(IrelandComboBox);
            _locationComboBoxes.Add(AllOtherComboBox);
            _locationComboBoxes.Add(AsiaPacificComboBox);
            _locationComboBoxes.Add(AmericasComboBox);
            _locationComboBoxes.Add(EuropeAndRussiaComboBox);
            _locationComboBoxes.Add(MiddleEastAndAfricaComboBox);
            // Each area box starts on its first item, so Seek can always read a Tag from the one
            // matching the current location.
            foreach (var c in _locationComboBoxes)
                c.SelectedIndex = 0;
            HideAllLocationComboxes();
            LocationComboBox.SelectedIndex = 0;
        }

        private void SeekButton_OnClick(object sender, RoutedEventArgs e)
        {
            var control = new UserControl1();

            // Each $Name$ token is a placeholder replaced below. The remaining fields are fixed,
            // and workType, salaryType and sortMode do not change between searches.
            var postString =
                "DateRange=$DateRange$&SearchFrom=quick&Keywords=$Keywords$&location=$Location$&industry=$Industry$&occupation=$Occupation$&area=$Area$&workType=0&graduateSearch=false&salaryFrom=$SalaryFrom$&salaryTo=$SalaryTo$&salaryType=annual&advertiserID=&advertiserGroup=&isAreaUnspecified=false&nation=&sortMode=ListedDate&searchType=";
            // Every value is escaped with Uri.EscapeDataString, so a keyword such as "c# & sql"
            // becomes "c%23%20%26%20sql" and cannot break the &-separated fields. Occupation and
            // Area come from the secondary box at the top-level index. For example, classification
            // index 3 reads AdvertisingArtsMediaComboBox's tag. Each cast assumes the items are
            // ComboBoxItem with a non-null Tag.
            postString = postString
                .Replace("$DateRange$", System.Uri.EscapeDataString(((ComboBoxItem) DateRangeComboBox.SelectedItem).Tag.ToString()))
                .Replace("$Location$", System.Uri.EscapeDataString(((ComboBoxItem) LocationComboBox.SelectedItem).Tag.ToString()))
                .Replace("$Industry$", System.Uri.EscapeDataString(((ComboBoxItem) ClassificationComboBox.SelectedItem).Tag.ToString()))
                .Replace("$Occupation$", System.Uri.EscapeDataString(((ComboBoxItem) _comboBoxes[ClassificationComboBox.SelectedIndex].SelectedItem).Tag.ToString()))
                .Replace("$Area$", System.Uri.EscapeDataString(((ComboBoxItem) _locationComboBoxes[LocationComboBox.SelectedIndex].SelectedItem).Tag.ToString()))
                .Replace("$SalaryFrom$", System.Uri.EscapeDataString(((ComboBoxItem) AnnualFromSalaryComboBox.SelectedItem).Tag.ToString()))
                .Replace("$SalaryTo$", System.Uri.EscapeDataString(((ComboBoxItem) AnnualToSalaryComboBox.SelectedItem).Tag.ToString()))
                .Replace("$Keywords$", System.Uri.EscapeDataString(KeywordTextBox.Text));
            // IsChecked is bool?, so null counts as unchecked. Because the favorite test runs
            // second, it wins if both radio buttons report checked.
            var filterType = UserControl1.FilterType.NoFilter;
            if (BadListRadioButton.IsChecked != null && BadListRadioButton.IsChecked.Value)
                filterType = UserControl1.FilterType.BadListFilter;
            if (FavoriateListRadioButton.IsChecked != null && FavoriateListRadioButton.IsChecked.Value)
                filterType = UserControl1.FilterType.FavoriateFilter;

            // The page count is parsed from the text content of the selected PageComboBox item, so
            // int.Parse throws FormatException if that text is not a whole number.
            control.LoadControls(postString, int.Parse(((ContentControl) PageComboBox.SelectedValue).Content.ToString()), filterType);

            // The tab title uses the raw keyword text, not the escaped form placed in the query.
            MainTabForm.CreateTabItem(control, $"Result: {KeywordTextBox.Text}", false, Visibility.Visible, true);
        }

        /// <summary>
        /// Hides every sub box and then shows only the one paired with the new classification. This
        /// runs during initialization too, so it relies on _comboBoxes already being filled.
        /// </summary>
        private void ClassificationComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HideAllComboxes();
            _comboBoxes[ClassificationComboBox.SelectedIndex].Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same pairing as for classification, but with the area boxes, so exactly one area box
        /// stays visible.
        /// </summary>
        private void LocationComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HideAllLocationComboxes();
            _locationComboBoxes[LocationComboBox.SelectedIndex].Visibility = Visibility.Visible;
        }

        private void ExitMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Shuts down the whole application, closing every window including the shared list
            // windows.
            Application.Current.Shutdown();
        }

        private void BadListMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Reloads the text box from the shared string on each open, so the window always shows
            // the currently stored list. Show followed by Activate brings the window forward even
            // if it is already open.
            MainWindowContext.BadListWindow.BadListTextBox.Text = MainWindowContext.BadListString;
            MainWindowContext.BadListWindow.Show();
            MainWindowContext.BadListWindow.Activate();
        }

        private void FavoriteMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Follows the bad-list pattern, reloading FavoriteListTextBox from the shared string
            // before showing and activating the window.
            MainWindowContext.FavoriteListWindow.FavoriteListTextBox.Text = MainWindowContext.FavoriteListString;
            MainWindowContext.FavoriteListWindow.Show();
            MainWindowContext.FavoriteListWindow.Activate();
        }

        private void FilterRadioButton_OnClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
