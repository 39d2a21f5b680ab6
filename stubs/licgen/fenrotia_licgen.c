/*
 * Stand-in for the native licence-string decoder that com's NonWinNativeMethods bind
 * (libfenrotia_licgen.so; see README, "Stand-ins"). It holds no vendor key, so it decodes
 * nothing: every string is refused with a status from com's LicensingConstants.StatusCodes.
 */
#include <stdlib.h>

#define FENROTIA_LICGEN_DECRYPT_FAIL 310020
#define FENROTIA_LICGEN_INVALID_INPUT 310030

/* Decodes one licence string into licence XML; no string decodes without the vendor key. */
int fenrotia_licgen_parse(void *licgen_context, const char *input, char **ptrInfoRef)
{
    (void)licgen_context;
    *ptrInfoRef = NULL;
    return input == NULL ? FENROTIA_LICGEN_INVALID_INPUT : FENROTIA_LICGEN_DECRYPT_FAIL;
}

/* Releases a buffer handed out by fenrotia_licgen_parse. */
void fenrotia_licgen_free(void *buffer)
{
    free(buffer);
}
