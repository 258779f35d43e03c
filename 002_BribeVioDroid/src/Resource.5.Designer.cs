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
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
