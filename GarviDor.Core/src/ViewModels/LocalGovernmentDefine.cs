/*
 * Names fixed local-government ID strings, plus one display name, as constants so code can compare
 * a stored ID against a named value instead of a bare literal. Nothing ties an ID to a name, and
 * the values are not checked here.
 */
namespace GarviDor.Core.ViewModels
{
	public class LocalGovernmentID
	{
		public const string AllCity = "00000";
		public const string AltatoCity = "10201";
		public const string ZalvariaCity = "21214";
		public const string CalvivanCity = "12206";
		public const string RaltetorCity = "27204";
		public const string LandarexCity = "27213";
		public const string Belvario = "13122";
		public const string Dorlerex = "01407";
		public const string Alnenia = "01217";
		public const string EvrotoCity = "13225";
		public const string RennorioCity = "29204";
		public const string Miretix = "20218";
		public const string Rensania = "06211";
		public const string WelleRex = "08546";
		public const string Ixvalix = "12226";
		public const string Galsavio = "07203";
		public const string Solnera = "08208";
		public const string lorrimex = "14";
		public const string Cyrevel = "08229";
		public const string Valtara = "15405";
		public const string Obvolor = "21211";
		public const string Pritavo = "22424";
		public const string Telbedex = "30202";
		public const string Tordevik = "12207";
		public const string Calnotix = "28221";
		public const string Obrotor = "12204";
        public const string Zenlero = "01214";
	}

	/// <summary>
	/// Only one display name is defined, matching the Telbedex ID above by name.
	/// </summary>
	public class LocalGovernmentName
	{
		public const string TelbedexName = "サンプル市";
	}
}
