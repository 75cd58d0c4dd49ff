/*
 * Shows a modal choice between two radio buttons for pickup and two for drop-off, starting from
 * the two strings passed to the constructor. The constructor stores the strings in pickupType and
 * dropOffType, the Load handler turns them into radio selections, and the execute button turns the
 * selections back into those same properties and closes with OK. A caller should read the
 * properties only after an OK result, since Cancel leaves them as passed in.
 */
using GTFSApp.Base;
using GTFSApp.Utility;
using System;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    public partial class PickupDropOffForm : BaseForm
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public string pickupType { get; set; } = EnumExtentions.GetValue(GTFSEnums.PickupType.Regularly);

        public string dropOffType { get; set; } = EnumExtentions.GetValue(GTFSEnums.DropOffType.Regularly);

        public PickupDropOffForm(string pickupType, string dropOffType)
        {
            InitializeComponent();
            // The controls are already built by InitializeComponent, but their checked state is
            // applied from these values only later, in SetInitialValue during Load.
            this.pickupType = pickupType;
            this.dropOffType = dropOffType;

            logger.Info("パラメータ（PickupType:" + pickupType + "）,（DropOffType:" + dropOffType + "）");
        }

        private void PickupDropOffForm_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                SetInitialValue();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                // エラーログ
                logger.Error(ex);
                // エラー表示
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 初期値セット処理
        /// </summary>
        private void SetInitialValue()
        {
            // Only an exact NoPickup value selects the second button, and any other string shows
            // the first. An unexpected incoming value therefore comes back as Regularly after
            // execute.
            this.rdoPickupType0.Checked = true;
            this.rdoPickupType1.Checked = false;
            if (pickupType.Equals(EnumExtentions.GetValue(GTFSEnums.PickupType.NoPickup)))
            {
                this.rdoPickupType0.Checked = false;
                this.rdoPickupType1.Checked = true;
            }

            this.rdoDropOffType0.Checked = true;
            this.rdoDropOffType1.Checked = false;
            // Same rule for drop-off: anything other than NoDropOff selects the first button.
            if (dropOffType.Equals(EnumExtentions.GetValue(GTFSEnums.DropOffType.NoDropOff)))
            {
                this.rdoDropOffType0.Checked = false;
                this.rdoDropOffType1.Checked = true;
            }
        }

        private void BtnExecute_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Start from Regularly and override only when the second button is checked. Each
                // pair sits in its own panel, so the two buttons of a pair are mutually exclusive.
                this.pickupType = EnumExtentions.GetValue(GTFSEnums.PickupType.Regularly);
                if (this.rdoPickupType1.Checked)
                {
                    this.pickupType = EnumExtentions.GetValue(GTFSEnums.PickupType.NoPickup);
                }
                this.dropOffType = EnumExtentions.GetValue(GTFSEnums.DropOffType.Regularly);
                if (this.rdoDropOffType1.Checked)
                {
                    this.dropOffType = EnumExtentions.GetValue(GTFSEnums.DropOffType.NoDropOff);
                }
                // Setting DialogResult closes a form shown with ShowDialog, so both properties
                // must be assigned before this line.
                DialogResult = DialogResult.OK;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                // エラーログ
                logger.Error(ex);
                // エラー表示
                ShowError(ex.Message);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Closes without touching pickupType or dropOffType, which keep their constructor
                // values.
                DialogResult = DialogResult.Cancel;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                // エラーログ
                logger.Error(ex);
                // エラー表示
                ShowError(ex.Message);
            }
        }
    }
}
