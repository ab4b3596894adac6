/*
 * Stand-in for the Windows Mobile radio interface layer, ril.dll: the calls of NiceTrack's RIL
 * class. There is no radio here: RIL_GetCellTowerInfo answers through the result callback with
 * a RILCELLTOWERINFO filled from the text file that NICETRACK_TOWER names, read afresh at each
 * request: "MCC MNC LAC CI RXLEV", decimal. Without that file it gives no answer. Each call
 * prints one line to stderr.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef uint32_t DWORD;
typedef int32_t HRESULT;

typedef void (*RILRESULTCALLBACK)(DWORD code, HRESULT cmd, const void *data, DWORD size, DWORD param);
typedef void (*RILNOTIFYCALLBACK)(DWORD code, const void *data, DWORD size, DWORD param);

#define RIL_RESULT_OK 1
#define RIL_PARAM_CTI_MOBILECOUNTRYCODE 0x00000001
#define RIL_PARAM_CTI_MOBILENETWORKCODE 0x00000002
#define RIL_PARAM_CTI_LOCATIONAREACODE 0x00000004
#define RIL_PARAM_CTI_CELLID 0x00000008
#define RIL_PARAM_CTI_RXLEVEL 0x00000040

typedef struct
{
	DWORD cbSize;
	DWORD dwParams;
	DWORD dwMobileCountryCode;
	DWORD dwMobileNetworkCode;
	DWORD dwLocationAreaCode;
	DWORD dwCellID;
	DWORD dwBaseStationID;
	DWORD dwBroadcastControlChannel;
	DWORD dwRxLevel;
	DWORD dwRxLevelFull;
	DWORD dwRxLevelSub;
	DWORD dwRxQuality;
	DWORD dwRxQualityFull;
	DWORD dwRxQualitySub;
	DWORD dwIdleTimeSlot;
	DWORD dwTimingAdvance;
	DWORD dwGPRSCellID;
	DWORD dwGPRSBaseStationID;
	DWORD dwNumBCCH;
	unsigned char rgbBCCH[48];
	unsigned char rgbNMR[16];
} RILCELLTOWERINFO;

static RILRESULTCALLBACK result_callback = NULL;
static DWORD callback_param = 0;
static HRESULT next_command = 1;

HRESULT RIL_Initialize(DWORD index, RILRESULTCALLBACK result, RILNOTIFYCALLBACK notify,
	DWORD classes, DWORD param, void **ril)
{
	result_callback = result;
	callback_param = param;
	*ril = (void *)(intptr_t)1;
	fprintf(stderr, "ril: RIL_Initialize(%u, classes 0x%x, %u)\n", index, classes, param);
	return 0;
}

HRESULT RIL_GetCellTowerInfo(void *ril)
{
	HRESULT command = next_command++;
	const char *name = getenv("NICETRACK_TOWER");
	FILE *f = name ? fopen(name, "r") : NULL;
	RILCELLTOWERINFO info;
	unsigned int mcc, mnc, lac, ci, rxlevel;
	int read = 0;

	if (f != NULL)
	{
		read = fscanf(f, "%u %u %u %u %u", &mcc, &mnc, &lac, &ci, &rxlevel);
		fclose(f);
	}
	fprintf(stderr, "ril: RIL_GetCellTowerInfo(%p) = %d, tower %s%s\n", ril, command,
		name ? name : "(NICETRACK_TOWER not set)", read == 5 ? "" : ", no answer");
	if (read != 5 || result_callback == NULL)
		return command;

	memset(&info, 0, sizeof info);
	info.cbSize = sizeof info;
	info.dwParams = RIL_PARAM_CTI_MOBILECOUNTRYCODE | RIL_PARAM_CTI_MOBILENETWORKCODE |
		RIL_PARAM_CTI_LOCATIONAREACODE | RIL_PARAM_CTI_CELLID | RIL_PARAM_CTI_RXLEVEL;
	info.dwMobileCountryCode = mcc;
	info.dwMobileNetworkCode = mnc;
	info.dwLocationAreaCode = lac;
	info.dwCellID = ci;
	info.dwRxLevel = rxlevel;
	result_callback(RIL_RESULT_OK, command, &info, sizeof info, callback_param);
	return command;
}

HRESULT RIL_Deinitialize(void *ril)
{
	fprintf(stderr, "ril: RIL_Deinitialize(%p)\n", ril);
	result_callback = NULL;
	return 0;
}
