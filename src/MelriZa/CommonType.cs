using System.Drawing;
using System.Runtime.InteropServices;

namespace MelriZa
{
    public enum Result
    {
        /// <summary>
        /// 成功
        /// </summary>
        SUCCESS = 2,
        /// <summary>
        /// 导入固件失败
        /// </summary>
        FAIL = 3,
        /// <summary>
        /// 不支持该功能
        /// </summary>
        NOT_SUPPORT = 4,
        /// <summary>
        /// Error : No device
        /// </summary>
        NO_DEVICE = 5,
    }

    public enum DevType
    {
        DevType_Normal = 0,           //普通鼠标、普通键盘
        DevType_Right,              //右键模式
        DevType_Dongle,             //指定鼠标
        DevType_DongleToDev,         //dongle指定控制设备
    }

    public enum BOOT_ERROR_TYPE
    {
        DEV_UPDATE_SUCCESS = 0,	//!< Bootloader firmware success 
        DEV_CONFIG_FILE_ERROR,	//!< Bootloader firmware configure Error
        DEV_OPEN_DEVICE_ERROR,	//!< Bootloader firmware No device Error
        DEV_ENTER_BOOT_TIMEOUT,//!<Bootloader firmware enter boot mode timeout Error
        DEV_FILE_FORM_ERROR,	//!<Bootloader firmware form Error
        DEV_ENCRY_SET_ERROR,//!<Bootloader firmware encry Set Error
        DEV_GET_VERSION_ERROR, //!< Bootloader firmware get version error
        DEV_OPEN_FILE_ERROR,		//!<Bootloader firmware open file Error
        DEV_FILE_CRC_ERROR,		//!<Bootloader firmware file crc Error
        DEV_UPDATE_FAIL_ERROR	//!<Bootloader firmware update error
    }

    public enum UPDATE_RESULT
    {
        UPGRADE_SUCCESS = 0x00,           //!< Firmware upgrade success
        UPGRADE_CMD_FAIL,                 //!< Firmware Command Fail
        UPGRADE_NOT_SUPPORT,              //!< The Device Not Support
        UPGRADE_PROGRAM_FAIL,             //!< Program Firmware Fail
        UPGRADE_VERIFY_FAIL,              //!< Verify Firmware Fail
    }

    public enum UPDATE_STATE
    {
        STATE_DEV_ENT_BOOT_MODE= 0,		//!< Set device to DFU mode
        STATE_CHECK_HID_DEVICE,		//!< Wait for recovery device
        STATE_SEND_START_PACKET,		//!< Send start packet
        STATE_SEND_DATA_PACKET,		//!< Send data packet
        STATE_SEND_END_PACKET,			//!< Send end packet
        STATE_EXIT_UPGRADE				//!< Exit from DFU mode
    }

    public enum UpdateType
    {
        UpdateType_110E = 0,        //>>>>110E
        UpdatetType_FLASH = 1,  //>>>>FLASH
    }

    [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    public delegate void UpdateProgressDelegate(int progress);

    public enum PageIndex
    {
        FormGuide = 0,
        FormModeSelect,
        FormUpdater,
        FormCongratulation,
        Close,
    }

    public struct Theme
    {
        public Image ProductImage;
        public Image Background;
        public Image ButtonImage;

        public Font DefaultFont;
        public Color ProgressBarColor;
        public Color ProgressBorderColor;
        public Color ProgressBackColor;
        public Color ButtonForeColor;

        public int ButtonLocationX;  // The X coordinate of the button.
        public int ButtonLocationY; // The Y coordinate of the button.

        public int HeaderX; // The X coordinate of the head-title.
        public int HeaderY; // The Y coordinate of the head-title.
    }
}
