#pragma warning disable 1591

namespace BribeVio.Droid {
	
	
	/// <summary>
	///  Класс с ресурсами
	/// </summary>
	public partial class Resource {
		
		///
		///  Работа с XML
		///
		public class Xml {
			
			// aapt resource value: 0x7f070000
			public const int analytics_config = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int Empty = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int network_security_config = 2131165186;
			
			static Xml() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		///
		///  Работа со стилями
		///
		public partial class Style {
			
			// aapt resource value: 0x7f0c0000
			public const int AlertDialogCustom = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int CustomAlertDialogTheme = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int ProgressDialog_Vertical = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int Theme_AppCompat_Dialog_Alert = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int TwitterDialog_Show = 2131492868;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public const int activitySlideInDown = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int activitySlideOutUp = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int customPopupViewSlideUp = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int customPopupViewSlideUpContrary = 2130968579;
			
			static Animation() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int state_empty = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int state_expanded = 2130771969;
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f0b0000
			public const int BabyIconHeight = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int BabyIconLeftMargin = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int BabyIconRightMargin = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int BabyIconTopMargin = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int ChildIconHeight = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int ChildIconLeftMargin = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int ChildIconRightMargin = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int ChildIconTopMargin = 2131427335;
			
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
