using System.Collections.Generic;
using System.Threading.Tasks;
using GarviDor.Core.Http;
using GarviDor.Core.Enums;

namespace GarviDor.Core.Services
{
	/// <summary>
	/// Each call takes the credential its step needs. LoginAsync, RegisterAndGetAllData and
	/// LoginProfile take only a session ID, because they run before an access token is in hand.
	/// LoginAsync and IDCooperationAsync also take the web token or session alongside. Most later
	/// calls need an access token, and RefreshTokenAsync exchanges one token for another.
	/// GetLivingPlaceAsync and GetGenreInfoAsync take no credential at all. OpenIDLoginAsync takes
	/// the login type as a plain int, while the cooperation calls take LoginTypeEnum, so callers
	/// must convert between them. DeleteAllData and SaveAllData are synchronous, unlike the other
	/// members. SaveAllData also needs an lgcode next to the data.
	/// </summary>
	public interface IDataSyncService
	{
		/// <summary>
		/// イクメンID連携させたユーザがログインする
		/// </summary>
		/// <returns>ログインユーザIDとアクセストークンが返却される</returns>
		Task<LoginResponse> LoginAsync(string sessionID , string accessTokenForWeb);

		/// <summary>
		/// トークンを更新する
		/// </summary>
		/// <returns>アクセストークンが返却される</returns>
		Task<RefreshTokenResponse> RefreshTokenAsync(string accessToken);

		/// <summary>
		/// ゲストユーザがログインする
		/// </summary>
		/// <returns>ログインユーザIDとアクセストークンが返却される</returns>
		Task<GuestLoginResponse> GuestLoginAsync(GuestLoginRequest data);

		/// <summary>
		/// ログインユーザのポイント交換申請状態を更新する
		/// </summary>
		/// <returns>更新を実施した結果が返却される</returns>
		Task<LoginUserDeliveryGenreResponse> LoginUserDeliveryGenreAsync(LoginUserDeliveryGenreRequest loginUserDeliveryGenre , string accessToken);

		/// <summary>
		/// 格納してあるデータをすべて消す
		/// </summary>
		void DeleteAllData();

		/// <summary>
		/// ソーシャルログインでログインする
		/// </summary>
		/// <returns>ログインユーザIDとアクセストークンが返却される</returns>
		Task<LoginResponse> OpenIDLoginAsync(LoginRequest data , int loginType);

		/// <summary>
		/// ゲスト状態でユーザアイテムを作成する
		/// </summary>
		/// <returns>ログインユーザIDとアクセストークンが返却される</returns>
		Task<CreateGuestResponse> CreateGuestAsync();

		/// <summary>
		/// サーバ上のソーシャルログイン連携を解除する
		/// </summary>
		/// <returns>ログインユーザIDとアクセストークンが返却される</returns>
		Task<IDCooperationDeleteResponse> IDCooperationDeleteAsync(LoginTypeEnum loginType , string accessToken);

		/// <summary>
		/// ソーシャルログイン連携を行う
		/// </summary>
		/// <returns>ソーシャルログイン情報が返却される</returns>
		Task<IDCooperationResponse> IDCooperationAsync(IDCooperationRequest data , LoginTypeEnum loginType , string accessToken , string sessionID);

		/// <summary>
		/// すべてのデータを取得する
		/// </summary>
		/// <returns>アプリで使用しているデータがすべて返却される</returns>
		Task<GetAllDataResponse> GetAllData(string accessToken);

		/// <summary>
		/// サーバに初回登録時の生年月日と子ども情報を登録する
		/// </summary>
		/// <returns>登録した結果が返却される</returns>
		Task<RegisterAndGetAllDataResponse> RegisterAndGetAllData(RegisterProfileAndChildrenRequest data , string sessionID);

		/// <summary>
		/// サーバに子ども情報を登録する
		/// </summary>
		/// <returns>アプリで使用しているデータがすべて返却される</returns>
		Task<RegisterAndGetAllDataResponse> RegisterChildrenAndGetAllData(RegisterChildrenRequest data , string accessToken);

		/// <summary>
		/// 取得した生年月日、子ども情報をDBに格納する
		/// </summary>
		void SaveAllData(AllInfoData data , string lgcode);

		/// <summary>
		/// 生年月日を登録し、ログインユーザのprofile情報を返却する
		/// </summary>
		Task<LoginProfileResponse> LoginProfile(LoginProfileRequest data, string sessionID);

		/// <summary>
		/// 妊娠中のお子様情報をサーバに登録し、ログインユーザのfetus情報を返却する
		/// </summary>
		Task<LoginFetusResponse> LoginFetus(LoginFetusRequest data, string accessToken);

		/// <summary>
		/// お子様情報をサーバに登録し、ログインユーザのchild情報を返却する
		/// </summary>
		Task<LoginChildResponse> LoginChild(LoginChildRequest data, string accessToken);

		/// <summary>
		/// 郵便番号から住所情報を取得する
		/// </summary>
		Task<LivingPlaceResponse> GetLivingPlaceAsync(string zipCode);

		/// <summary>
		/// 新着情報に登録されている件数を取得する
		/// </summary>
		Task<CityNewsResponse> GetCityNewsCount(string sessionid , string accessToken);

		/// <summary>
		/// アプリアイコンに表示するバッジの総数を取得する
		/// </summary>
		Task<BadgeTotalResponse> BadgeTotalAsync(string accessToken, List<BadgeTotalRequest> data);

		/// <summary>
		/// カレンダー用のメモを登録し、ログインユーザのカレンダー用のメモ情報を返却する
		/// </summary>
		Task<CalendarMemoResponse> RegisterCalendarMemo(CalendarMemoRequest data , string accessToken);

		/// <summary>
		/// 子育て支援制度を登録し、ユーザ子育て支援制度情報を返却する
		/// </summary>
		Task<MyPublicHealthNurseResponse> RegisterPublicHealthNurse(MyPublicHealthNurseRequest data, string accessToken);

		/// <summary>
		/// リモートプッシュ情報を登録する。
		/// </summary>
		Task<CollectRemotePushInfoResponse> CollectRemotePushInfo(CollectRemotePushInfoRequest data, string accessToken);

		/// <summary>
		/// 抽選ポイントを交換申請時に表示するジャンル情報を取得する
		/// </summary>
		Task<DeliveryGenreResponse> GetGenreInfoAsync(string lgCode);

		/// <summary>
		/// ソーシャルログイン連携を行う
		/// </summary>
		/// <returns>ソーシャルログイン情報が返却される</returns>
		Task<GetIDCooperationListResponse> GetIDCoopearationListAsync(IDCooperationRequest data , string accessToken);

		/// <summary>
		/// DXサービスの参加用QRコードを子どもに登録する（Status: 登録できたか）
		/// </summary>
		Task<BaseResponse> SaveDecodedQRCode(QRCodeDecodeAPIRequest data, string accessToken);

		/// <summary>
		/// 予診票の提出先医療機関コードを確認する（Status: 提出できる医療機関か）
		/// </summary>
		Task<BaseResponse> MedicalInstitutions(string userID, string lgCode, string code, string accessToken);

	}
}
