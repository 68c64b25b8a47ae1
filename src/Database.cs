public class Database {
	// The test-build switch: a test build shows the time-out.
	public static bool isTestBuild = true;
}
