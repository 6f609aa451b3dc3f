/*
 * GameAnalyticsSDK enums. Each one starts with Undefined, so that member takes the value 0.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAGender
	{
		Undefined, male, female
	}
	
	public enum GAProgressionStatus
	{
		Undefined, Start, Complete, Fail
	}
	
	public enum GAErrorSeverity
	{
		Undefined, Debug, Info, Warning, Error, Critical
	}
	
	public enum GAResourceFlowType
	{
		Undefined, Source, Sink
	}
}
