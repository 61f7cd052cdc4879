#region Using directives

using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using System.Resources;
using System.Management;
using System.Text;

#endregion
namespace DortaTro.MicroscanPCApplication
{
    public class MicroScanPCApplication : System.Windows.Forms.Form
    {
         //Getting the culture info for localization
        public static CultureInfo m_Culture = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

        public static ResourceManager m_ResourceManager = new ResourceManager("DortaTro.MicroscanPCApplication.MicroscanPCApplication", typeof(MicroScanPCApplication).Assembly);
        public static int m_RetCode = 0;

        public delegate void SetTextCallback(string text, Control ctl, bool isEnableCancel, bool isEnableOK, bool isOnlyText);
        public delegate void SetProgressCallback(int value, ProgressBar ctl);
        public delegate bool TWindowUpdate(ref int count, string promptString, string fileString);

        #region Library Methods
        [DllImport("SoftwareUpdate.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern int OpenMicroScan(int port);

        [DllImport("SoftwareUpdate.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern int CloseMicroScan();

        [DllImport("SoftwareUpdate.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern int GetCommPortAssigned(ref char[] m_PortAssigned, ref int m_PortNum);

        [DllImport("SoftwareUpdate.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern int WriteS19File(byte[] localFilePath, byte fileType, TWindowUpdate updateCallback, bool isChkCRC);

        [DllImport("SoftwareUpdate.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern int WriteS19FileForDifferentProducts(byte[] localFilePath, Byte fileType, TWindowUpdate updateCallback, bool isChkCRC, bool isTypeMicroscanOriginal);

        #endregion


        #region Global Vars
        private string m_MicroscanDevID = "VID_0F3F&PID_F014";
        private string m_MXL4DevID = "VID_0F3F&PID_F026";
        private bool isTypeMicroscanOriginal = true;
        #endregion

        #region Local Vars
        char[] m_PortAssigned = new char[10];
        char[] szVersionBuff = new char[256];
        char[] PromptString = new char[255];
        char[] FileString = new char[255];
        byte[] readBuffer = new byte[80];
        byte[] fileNameType = new byte[1];

        private Thread writeS19FiletoDevice = null;
        private Thread microScanDeviceConnected = null;

        private int m_DeviceNumber = 0;
        private bool isMXL4Registered = false;
        private bool isMicroscanRegistered = false;
        #endregion

        public MicroScanPCApplication()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = m_Culture;
            InitializeComponent();
            SetLocalizableStrings();
        }

        #region Local Methods
        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            if (537 == message.Msg)//WM_DEVICECHANGE
                OnDeviceChange(ref message);
            base.WndProc(ref message);
        }

        private void OnDeviceChange(ref Message message)
        {
            const int DBT_DEVICEARRIVAL = 0x8000;
            const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
            const int DBT_DEVTYP_DEVICEINTERFACE = 5;
            int wParam = (int)message.WParam;

            if (DBT_DEVICEARRIVAL == wParam || DBT_DEVICEREMOVECOMPLETE == wParam)
            {
                int typeOfChanged = Marshal.ReadInt32(message.LParam, 4);
                if (DBT_DEVTYP_DEVICEINTERFACE == typeOfChanged)
                {
                    MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE1 devBroadcastDeviceInterface = (MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE1)Marshal.PtrToStructure(message.LParam, typeof(MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE1));
                    string examinedDevicePath = new string(devBroadcastDeviceInterface.dbcc_name);

                    string[] strDevInfoArr = examinedDevicePath.Split('#');
                    if (strDevInfoArr[1].ToUpper() == m_MicroscanDevID || strDevInfoArr[1].ToUpper() == m_MXL4DevID)
                    {
                        if (DBT_DEVICEARRIVAL == wParam)
                        {
                            if (!m_UnitConnected)
                            {
                                
                                if (strDevInfoArr[1].ToUpper() == m_MXL4DevID)
                                {
                                    m_DeviceNumber = 1;
                                    if (!isMXL4Registered)
                                    {
                                        isMXL4Registered = true;
                                        isMicroscanRegistered = false;
                                        RegisterHidNotification(m_MXL4DevID, 1);
                                    }

                                }
                                else
                                {
                                    if (!isMicroscanRegistered)
                                    {
                                        isMXL4Registered = false;
                                        isMicroscanRegistered = true;
                                        RegisterHidNotification(m_MicroscanDevID, 0);
                                    }
                                }
                                CheckMicroScanDeviceConnected();
                            }
                        }
                    }

                    if (strDevInfoArr[1].ToUpper() == m_MicroscanDevID || strDevInfoArr[1].ToUpper() == m_MXL4DevID)
                    {
                        if (DBT_DEVICEREMOVECOMPLETE == wParam)
                        {
                            if (strDevInfoArr[1].ToUpper() == m_MXL4DevID)
                            {
                                m_DeviceNumber = 1;
                            }
                            CloseMicroScanIfNotConnected();
                        }
                    }
                }
            }
        }

        private void RegisterHidNotification(string productID, int productNumber)
        {
            MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE DevBroadcastDeviceInterface = new MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE();

            var size = Marshal.SizeOf(typeof(MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE));
            DevBroadcastDeviceInterface.dbcc_size = size;
            DevBroadcastDeviceInterface.dbcc_devicetype = 5;
            DevBroadcastDeviceInterface.dbcc_reserved = 0;
            DevBroadcastDeviceInterface.dbcc_classguid = MICROSCANDetector.GUID_DEVINTERFACE_HID;
            DevBroadcastDeviceInterface.dbcc_name = productID;

            var DevBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(DevBroadcastDeviceInterface, DevBroadcastDeviceInterfaceBuffer, true);

            var handle = MICROSCANDetector.RegisterDeviceNotification(this.Handle, DevBroadcastDeviceInterfaceBuffer, 0);
            Marshal.FreeHGlobal(DevBroadcastDeviceInterfaceBuffer);
            if (handle == IntPtr.Zero)
            {
                MessageBox.Show(this, MICROSCANDetector.GetLastError().ToString(), m_ResourceManager.GetString("MCP_18"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void MicroScanPCApplication_Load(object sender, EventArgs e)
        {
            try
            {
                if (!isMicroscanRegistered)
                {
                    isMicroscanRegistered = true;
                    RegisterHidNotification(m_MicroscanDevID, 0);
                }

                string[] args = Environment.GetCommandLineArgs();

                if (args.Length > 1)
                {
                    if (args[1].ToUpper().Contains("TEST"))
                    {
                        fileNameType[0] = 1;
                    }
                    else
                    {
                        fileNameType[0] = 0;
                    }

                    S19Filename = convertStringToByteArray(args[1]);

                    this.pbFirmWareUpdate.Maximum = 100;
                    this.pbFirmWareUpdate.Step = 1;
                    this.pbFirmWareUpdate.Minimum = 0;
                    this.pbFirmWareUpdate.Value = 0;
                    CheckMicroScanDeviceConnected();
                }
                else
                {
                    MessageBox.Show(m_ResourceManager.GetString("MCP_58"), m_ResourceManager.GetString("MCP_18"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(m_ResourceManager.GetString("MCP_58"), m_ResourceManager.GetString("MCP_18"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (0 == m_RetCode)
                m_RetCode = 1;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (m_DeviceNumber == 0)
            {
                isTypeMicroscanOriginal = true;
            }
            else if (1 == m_DeviceNumber)
            {
                isTypeMicroscanOriginal = false;
            }

            if (btnOK.Tag.ToString() == m_ResourceManager.GetString("MCP_21"))
            {
                writeS19FiletoDevice = new Thread(new ThreadStart(WriteS19FiletoDevice));
                writeS19FiletoDevice.IsBackground = true;
                writeS19FiletoDevice.CurrentUICulture = m_Culture;
                writeS19FiletoDevice.Start();
            }
            else if (btnOK.Tag.ToString() == m_ResourceManager.GetString("MCP_15"))
            {
                CloseMicroScan();
                Close();
            }
            else if (btnOK.Tag.ToString() == m_ResourceManager.GetString("MCP_16"))
            {
                CheckMicroScanDeviceConnected();
                btnOK.Tag = m_ResourceManager.GetString("MCP_21");
            }
            Cursor.Current = Cursors.Default;
        }

        private void SetLocalizableStrings()
        {
            btnOK.Tag = m_ResourceManager.GetString("MCP_21");
            btnOK.Text = m_ResourceManager.GetString("MCP_21");
            btnCancel.Text = m_ResourceManager.GetString("MCP_57");
            lblStatus.Text = m_ResourceManager.GetString("MCP_7");
            txtMicroScanDetails.Text = m_ResourceManager.GetString("MCP_6");
            this.Text = m_ResourceManager.GetString("MCP_3");
        }

        private void SetMicroScanPCApplicationText(string text, Control ctl, bool isEnableCancel, bool isEnableOK, bool isOnlyText)
        {
            try
            {
                if (ctl.InvokeRequired)
                {
                    SetTextCallback d = new SetTextCallback(SetMicroScanPCApplicationText);
                    this.Invoke(d, new object[] { text, ctl, isEnableCancel, isEnableOK, isOnlyText });
                }
                else
                {
                    ctl.Text = text;
                    if (!isOnlyText)
                    {
                        btnCancel.Enabled = isEnableCancel;
                        btnOK.Enabled = isEnableOK;
                    }
                    this.lblStatus.Focus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void SetProgressbarvalue(int value, ProgressBar ctl)
        {
            try
            {
                if (ctl.InvokeRequired)
                {
                    SetProgressCallback d = new SetProgressCallback(SetProgressbarvalue);
                    this.Invoke(d, new object[] { value, ctl });
                }
                else
                {
                    ctl.Value = value;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private byte[] convertStringToByteArray(string input)
        {
            return Encoding.Default.GetBytes(input + "\0");
        }

        /// <summary>
        /// Get Port Name and Port Number of Microscan connected
        /// </summary>
        /// <param name="portNumber"></param>
        /// <param name="deviceID"></param>
        public int GetPortNameByDriverId(ref int portNumber, ref string deviceID)
        {
            int retCode = 1;
            ManagementScope scope = new ManagementScope(@"\\localhost\root\cimv2");
            scope.Connect();

            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_PNPEntity");

            var option = new EnumerationOptions
            {
                ReturnImmediately = false
            };

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query, option);
            string portName = string.Empty;
            foreach (ManagementObject device in searcher.Get())
            {
                string pnpDeviceID = device["DeviceID"] as string;
                if (pnpDeviceID != null)
                {
                    if (pnpDeviceID.StartsWith(@"USB\VID_0F3F&PID_F014\") || pnpDeviceID.StartsWith(@"USB\VID_0F3F&PID_F026\"))
                    {
                        m_DeviceNumber = pnpDeviceID.StartsWith(@"USB\VID_0F3F&PID_F026\") ? 1 : 0;
                        portName = device["Name"] as string;
                        retCode = 0;
                        break;
                    }
                }
            }

            if (portName != null)
            {
                int startIndex = portName.ToUpper().IndexOf("(COM");
                if (startIndex >= 0)
                {
                    portName = portName.Substring(startIndex + 1);
                    startIndex = portName.IndexOf(")") - 1;
                    if (startIndex > 0 & startIndex < 4)
                    {
                        portNumber = Convert.ToInt32(portName.Substring(startIndex, 1));
                    }
                    else if (startIndex >= 4 && startIndex < 5)
                    {
                        portNumber = Convert.ToInt32(portName.Substring(startIndex - 1, 2));
                    }
                    else if (startIndex >= 5)
                    {
                        portNumber = Convert.ToInt32(portName.Substring(startIndex - 2, 3));
                    }
                }
            }
            searcher.Dispose();
            return retCode;
        }

        private void CheckMicroScanDeviceConnected()
        {
            microScanDeviceConnected = new Thread(new ThreadStart(MicroScanDeviceConnected));
            microScanDeviceConnected.IsBackground = true;
            microScanDeviceConnected.Start();
        }

        private void MicroScanDeviceConnected()
        {
            string deviceID = string.Empty;
            m_RetCode = GetPortNameByDriverId(ref m_PortNum, ref deviceID);

            if (0 != m_PortNum)
            {
                if (ConnectToMicroScanDevice())
                {
                    SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_3"), this, true, true, false);
                    SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_4"), txtMicroScanDetails, true, true, false);
                    SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_5"), lblStatus, true, true, false);
                    m_UnitConnected = true;
                    btnOK_Click(null, null);
                }
                else
                {
                    CloseMicroScanIfNotConnected();
                }
            }
            else
            {
                m_RetCode = 0;
                CloseMicroScanIfNotConnected();
            }
        }

        private void CloseMicroScanIfNotConnected()
        {
            if (!m_IsUpdateSuccessful)
            {
                if (m_UnitConnected)
                {
                    CloseMicroScan();
                }

                SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_3"), this, true, false, false);
                SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_6"), txtMicroScanDetails, true, false, false);
                SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_7"), lblStatus, true, false, false);

                if (writeS19FiletoDevice != null)
                {
                    if (writeS19FiletoDevice.IsAlive)
                    {
                        writeS19FiletoDevice.Abort();
                    }
                }

                if (microScanDeviceConnected != null)
                {
                    if (microScanDeviceConnected.IsAlive)
                    {
                        microScanDeviceConnected.Abort();
                    }
                }

                m_UnitConnected = false;
            }
        }

        private bool ConnectToMicroScanDevice()
        {
            m_RetCode = -1;
            bool isConnected = false;
            int attempts = 0;
            if (!m_UnitConnected)
            {
                while (!(isConnected) && attempts++ < 20)
                {
                    m_RetCode = OpenMicroScan(m_PortNum);
                    if (m_RetCode == 0)
                    {
                        isConnected = true;
                        break;
                    }
                    Thread.Sleep(250);
                }

                if (m_RetCode == 0)
                {
                    m_UnitConnected = true;
                }
                else
                {
                    CloseMicroScanIfNotConnected();
                }
            }
            else
            {
                CloseMicroScanIfNotConnected();
            }
            return m_UnitConnected;
        }

        private void WriteS19FiletoDevice()
        {
            try
            {
                m_IsUpdateSuccessful = false;
                SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_8"), this, false, false, false);
                SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_9") + "\r\n" +
                                              m_ResourceManager.GetString("MCP_10") + "\r\n" +
                                              m_ResourceManager.GetString("MCP_11")
                                              , txtMicroScanDetails, false, false, false);

                TWindowUpdate updateCallback = new TWindowUpdate(UpdateDialogCallback);

                     m_RetCode = WriteS19FileForDifferentProducts(S19Filename, fileNameType[0], updateCallback, true, isTypeMicroscanOriginal);

                if (m_RetCode == 0)
                {
                    m_IsUpdateSuccessful = true;
                    SetProgressbarvalue(0, pbFirmWareUpdate);
                    SetMicroScanPCApplicationText("", lblStatus, false, true, false);
                    SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_12"), this, false, true, false);
                    SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_13") + "\r\n" + m_ResourceManager.GetString("MCP_69"), txtMicroScanDetails, false, true, false);
                    btnOK.Tag = m_ResourceManager.GetString("MCP_15");
                }
                else
                {
                    string errStr = Errorhandler.GetErrornames(m_RetCode);
                    SetProgressbarvalue(0, pbFirmWareUpdate);
                    SetMicroScanPCApplicationText("", lblStatus, true, true, false);
                    SetMicroScanPCApplicationText(m_ResourceManager.GetString("MCP_16"), this, true, true, false);
                    SetMicroScanPCApplicationText(errStr, txtMicroScanDetails, true, true, false);
                    btnOK.Tag = m_ResourceManager.GetString("MCP_16");
                }
            }
            catch (Exception)
            {
                CloseMicroScanIfNotConnected();
                MessageBox.Show(m_ResourceManager.GetString("MCP_58"), m_ResourceManager.GetString("MCP_18"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public bool UpdateDialogCallback(ref int count, string promptString, string fileString)
        {
            if (null != fileString)
            {
                string[] filecountstr = fileString.Split(':');
                SetMicroScanPCApplicationText(filecountstr[1] + m_ResourceManager.GetString("MCP_17"), lblStatus, false, false, true);
            }
            SetProgressbarvalue(count, pbFirmWareUpdate);
            return true;
        }
        #endregion

        private bool m_UnitConnected;
        private int m_PortNum;
        private bool m_IsUpdateSuccessful;
        private byte[] S19Filename;

        #region Windows Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox txtMicroScanDetails;
        private System.Windows.Forms.ProgressBar pbFirmWareUpdate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbFirmWareUpdate = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtMicroScanDetails = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbFirmWareUpdate
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.pbFirmWareUpdate, 2);
            this.pbFirmWareUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbFirmWareUpdate.Enabled = false;
            this.pbFirmWareUpdate.ForeColor = System.Drawing.Color.DarkBlue;
            this.pbFirmWareUpdate.Location = new System.Drawing.Point(3, 98);
            this.pbFirmWareUpdate.Name = "pbFirmWareUpdate";
            this.pbFirmWareUpdate.Size = new System.Drawing.Size(451, 21);
            this.pbFirmWareUpdate.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.pbFirmWareUpdate, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblStatus, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtMicroScanDetails, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 3F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(457, 184);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(231, 143);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 30);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "OK";
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(115, 143);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblStatus, 2);
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(3, 122);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(451, 18);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Waiting for device - currently disconnected.";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtMicroScanDetails
            // 
            this.txtMicroScanDetails.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.SetColumnSpan(this.txtMicroScanDetails, 2);
            this.txtMicroScanDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMicroScanDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMicroScanDetails.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMicroScanDetails.Location = new System.Drawing.Point(3, 6);
            this.txtMicroScanDetails.Multiline = true;
            this.txtMicroScanDetails.Name = "txtMicroScanDetails";
            this.txtMicroScanDetails.ReadOnly = true;
            this.txtMicroScanDetails.Size = new System.Drawing.Size(451, 86);
            this.txtMicroScanDetails.TabIndex = 6;
            this.txtMicroScanDetails.Text = "Please switch the Microscan device to Application Update mode. ";
            this.txtMicroScanDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(463, 190);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // MicroScanPCApplication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 190);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(469, 218);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(469, 218);
            this.Name = "MicroScanPCApplication";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connect Device";
            this.Load += new System.EventHandler(this.MicroScanPCApplication_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
