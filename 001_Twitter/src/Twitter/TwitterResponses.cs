namespace Twitter {
	public class RequestTokenResponse {
	}

	public class AccessTokenResponse {
	}
}
