/// <summary>
/// Static holder of const string IDs: fifteen achievement IDs and three leaderboard IDs (mall,
/// military base and port). Each value is copied into every use at compile time, so code that reads
/// these constants must be rebuilt after a value changes. Callers refer to entries by name, so the
/// order of the constants carries no meaning. The achievements and leaderboards are interleaved
/// rather than grouped.
/// </summary>
public static class GPGSIds {
	public const string achievement_night_schedule = "ACHIEVEMENT_NIGHT_SCHEDULE_ID";
	public const string achievement_logistics_manager = "ACHIEVEMENT_LOGISTICS_MANAGER_ID";
	public const string achievement_sentry_time = "ACHIEVEMENT_SENTRY_TIME_ID";
	public const string achievement_night_officer = "ACHIEVEMENT_NIGHT_OFFICER_ID";
	public const string achievement_saturday_night = "ACHIEVEMENT_SATURDAY_NIGHT_ID";
	public const string achievement_logistics_intern = "ACHIEVEMENT_LOGISTICS_INTERN_ID";
	public const string achievement_gate_recruit = "ACHIEVEMENT_GATE_RECRUIT_ID";
	public const string leaderboard_mall_highscore = "LEADERBOARD_MALL_HIGHSCORE_ID";
	public const string achievement_monday = "ACHIEVEMENT_MONDAY_ID";
	public const string achievement_base_commander = "ACHIEVEMENT_BASE_COMMANDER_ID";
	public const string achievement_friday_night = "ACHIEVEMENT_FRIDAY_NIGHT_ID";
	public const string leaderboard_militar_base_highscore = "LEADERBOARD_MILITAR_BASE_HIGHSCORE_ID";
	public const string leaderboard_port_highscore = "LEADERBOARD_PORT_HIGHSCORE_ID";
	public const string achievement_sunday = "ACHIEVEMENT_SUNDAY_ID";
	public const string achievement_24h_logistics = "ACHIEVEMENT_24H_LOGISTICS_ID";
	public const string achievement_guard_sergeant = "ACHIEVEMENT_GUARD_SERGEANT_ID";
	public const string achievement_port_director = "ACHIEVEMENT_PORT_DIRECTOR_ID";
	public const string achievement_wednesday = "ACHIEVEMENT_WEDNESDAY_ID";	
}
