/* Stand-in for SuperfineSDK.dll, the printer maker's native slice encoder that src/SuperfineNative.cs
   calls (a device SDK that cannot be had here). A plain stand-in: every call succeeds (0), nothing is
   encoded and no print file is written; the read-back calls leave the caller's values as they are and
   the text calls give empty strings. */
#include <stdint.h>

typedef void (*ProgressCallback)(float progress);

int SetResinData(const char *jsonPath, int ntMode, double preHeatTemp, int standardResinIndex) { return 0; }
int Open(int keyIndex) { return 0; }
int SetTempDirectory(const uint16_t *dir) { return 0; }
int SetFile(const uint16_t *fileName) { return 0; }
int SetSTLInfo_And_PrintCompensation(const void *stlData, unsigned int length, float operatingIntensity,
	float operatingIntensityPower, float wallIntensity, float wallIntensityPower, float skinIntensity,
	float skinIntensityPower, float skinInclinationLimit, float inclinationAngleLimit) { return 0; }
int SetResinName(const char *name) { return 0; }
int SetThreadNumber(int threads) { return 0; }
int GetAvailableImageIndex(int tempFileIndex) { return 0; }
int GenerateLayerData(int imagePathId, int tempFileIndex, const void *imageBits, int reverse, ProgressCallback progress) { return 0; }
int WaitAllFinished(int tempFileIndex) { return 0; }
int GeneratePrintFile(void) { return 0; }
void Close(void) { }
int Load3wn(const uint16_t *path) { return 0; }
int SaveTempFile(const uint16_t *path) { return 0; }
void GetResinData(char *resinJson, char *formatVersion, double *preHeatTemp) { }
const char *GetResinMaterial(void) { return ""; }
const char *GetQuality(void) { return ""; }
double GetLayerHeight(void) { return 0; }
void GetPrintData(int16_t *layerHeight, int32_t *firstTime, float *operatingIntensityPower) { }
void GetCompensation(float *angleX, float *angleY) { }
void Close3wn(void) { }
