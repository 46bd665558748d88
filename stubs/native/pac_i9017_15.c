/*
 * Device stand-in for the I-9017 card's driver (pac_i9017_15.dll): a simulated card in each of 8
 * slots, with the entry points that part 008 (pac9017_15) declares. Built by gcc into
 * libpac_i9017_15.so beside the program, where Mono finds it for "pac_i9017_15.dll".
 *
 * The card: 16 single-ended or 8 differential channels (selection 1 or 0); channel c carries
 * 1.0 + 0.5 * c volts; gain codes 0: +/-10 V, 1: +/-5 V, 2: +/-2.5 V, 3: +/-1.25 V,
 * 4: +/-20 mA as +/-10 V; a gain/offset pair per gain code (gain 10000 = x1.0); one LED per
 * channel. ReadAIHex gives the 16-bit count round(input / full scale * 32767) through the gain and
 * offset, clamped; ReadAI gives that count back in volts. Status: 0 OK, 1 bad slot, 2 bad gain,
 * 3 bad channel, 4 not initialised, 6 over range.
 */
#include <string.h>

#define SLOTS 8
#define GAINS 5
#define CHANNELS 16

typedef struct {
    int init;
    int single_end;
    unsigned int leds;
    unsigned short gain[GAINS];
    short offset[GAINS];
} card_t;

static card_t cards[SLOTS];
static const double full_scale[GAINS] = { 10.0, 5.0, 2.5, 1.25, 10.0 };

short pac_i9017HW_GetLibVersion(void)
{
    return 0x0105;
}

void pac_i9017HW_GetLibDate(unsigned char *libDate)
{
    strcpy((char *)libDate, "Dec 13 2026");
}

short pac_i9017HW_GetFirmwareVersion(int slot, short *firmware)
{
    if (slot < 0 || slot >= SLOTS) return 1;
    *firmware = 0x0203;
    return 0;
}

short pac_i9017HW_Init(int slot)
{
    int g;
    if (slot < 0 || slot >= SLOTS) return 1;
    cards[slot].init = 1;
    cards[slot].single_end = 1;
    cards[slot].leds = 0;
    for (g = 0; g < GAINS; g++) {
        cards[slot].gain[g] = 10000;
        cards[slot].offset[g] = 0;
    }
    return 0;
}

short pac_i9017HW_GetSingleEnd(int slot)
{
    if (slot < 0 || slot >= SLOTS) return -1;
    return (short)cards[slot].single_end;
}

void pac_i9017HW_SetSingleEnd(int slot, int selection)
{
    if (slot >= 0 && slot < SLOTS) cards[slot].single_end = selection ? 1 : 0;
}

short pac_i9017HW_ReadGainOffset_Info(int slot, int gain, unsigned short *gainValue, short *offsetValue)
{
    if (slot < 0 || slot >= SLOTS) return 1;
    if (!cards[slot].init) return 4;
    if (gain < 0 || gain >= GAINS) return 2;
    *gainValue = cards[slot].gain[gain];
    *offsetValue = cards[slot].offset[gain];
    return 0;
}

/* Switches the LED of one channel; gives all LEDs as bits, or 0xFFFFFFFF for a bad argument. */
unsigned int pac_i9017HW_SetLED(int slot, int channel, int on_off)
{
    if (slot < 0 || slot >= SLOTS || channel < 0 || channel >= CHANNELS) return 0xFFFFFFFFu;
    if (on_off) cards[slot].leds |= 1u << channel;
    else cards[slot].leds &= ~(1u << channel);
    return cards[slot].leds;
}

short pac_i9017HW_ReadAIHex(int slot, int ch, int gain, short *iValue)
{
    card_t *c;
    double ideal, value;
    short status = 0;
    if (slot < 0 || slot >= SLOTS) return 1;
    c = &cards[slot];
    if (!c->init) return 4;
    if (gain < 0 || gain >= GAINS) return 2;
    if (ch < 0 || ch >= (c->single_end ? CHANNELS : CHANNELS / 2)) return 3;
    ideal = (1.0 + 0.5 * ch) / full_scale[gain] * 32767.0;
    ideal = ideal < 0 ? (long)(ideal - 0.5) : (long)(ideal + 0.5);
    value = ideal * c->gain[gain] / 10000.0 + c->offset[gain];
    if (value > 32767) { value = 32767; status = 6; }
    if (value < -32768) { value = -32768; status = 6; }
    *iValue = (short)(value < 0 ? value - 0.5 : value + 0.5);
    return status;
}

short pac_i9017HW_ReadAI(int slot, int ch, int gain, float *fValue)
{
    short hex = 0;
    short status = pac_i9017HW_ReadAIHex(slot, ch, gain, &hex);
    if (status == 0 || status == 6) *fValue = (float)(hex * full_scale[gain] / 32767.0);
    return status;
}
