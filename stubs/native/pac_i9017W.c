/*
 * Device stand-in for the I-9017 card's calibration driver (pac_i9017W.dll): a simulated card in
 * each of 8 slots, with the entry points that part 001 (pac9017cal) declares. Built by gcc into
 * libpac_i9017W.so beside the program, where Mono finds it for "pac_i9017W.dll".
 *
 * The card: 16 channel inputs (channel c carries 1.0 + 0.5 * c volts), five gain codes
 * (0: +/-10 V, 1: +/-5 V, 2: +/-2.5 V, 3: +/-1.25 V, 4: +/-20 mA as +/-10 V), an active gain/offset pair per gain code (gain 10000 = x1.0), two stored sets in the
 * EEPROM chosen by RegistorType (0 default, 1 user) and the user and default dates.
 * A reading is 14-bit signed: round(input / full scale * 8191) * gain / 10000 + offset, clamped.
 * Status: 0 OK, 1 bad slot, 2 bad gain, 3 bad channel, 4 bad RegistorType, 5 bad date.
 */
#include <stdio.h>

#define SLOTS 8
#define GAINS 5
#define CHANNELS 16
#define SETS 2

typedef struct {
    unsigned short gain;
    short offset;
} cal_t;

typedef struct {
    int ready;
    cal_t active[GAINS];
    cal_t stored[SETS][GAINS];
    short date[SETS][3];
} card_t;

static card_t cards[SLOTS];
static const double full_scale[GAINS] = { 10.0, 5.0, 2.5, 1.25, 10.0 };

static card_t *card(short slot)
{
    int g, s;
    card_t *c;
    if (slot < 0 || slot >= SLOTS) return 0;
    c = &cards[slot];
    if (!c->ready) {
        for (g = 0; g < GAINS; g++) {
            c->active[g].gain = 10000;
            c->active[g].offset = 0;
            for (s = 0; s < SETS; s++) c->stored[s][g] = c->active[g];
        }
        for (s = 0; s < SETS; s++) {
            c->date[s][0] = 2009;
            c->date[s][1] = 1;
            c->date[s][2] = 1;
        }
        c->ready = 1;
    }
    return c;
}

static double input(int ch)
{
    return 1.0 + 0.5 * ch;
}

short pac_i9017W_ReadAI14(short slot, int iChannel, short Gain, short *h14BitVal)
{
    card_t *c = card(slot);
    double ideal, value;
    if (!c) return 1;
    if (Gain < 0 || Gain >= GAINS) return 2;
    if (iChannel < 0 || iChannel >= CHANNELS) return 3;
    ideal = input(iChannel) / full_scale[Gain] * 8191.0;
    ideal = ideal < 0 ? (long)(ideal - 0.5) : (long)(ideal + 0.5);
    value = ideal * c->active[Gain].gain / 10000.0 + c->active[Gain].offset;
    if (value > 8191) value = 8191;
    if (value < -8192) value = -8192;
    *h14BitVal = (short)(value < 0 ? value - 0.5 : value + 0.5);
    return 0;
}

short pac_i9017W_SaveDefaultSetting(short slot, short Gain, unsigned short GainValue, short OffsetValue, short RegistorType)
{
    card_t *c = card(slot);
    if (!c) return 1;
    if (Gain < 0 || Gain >= GAINS) return 2;
    if (RegistorType < 0 || RegistorType >= SETS) return 4;
    c->stored[RegistorType][Gain].gain = GainValue;
    c->stored[RegistorType][Gain].offset = OffsetValue;
    return 0;
}

short pac_i9017W_ReadGainOffset_Info(short slot, short Gain, unsigned short *GainValue, short *OffsetValue)
{
    card_t *c = card(slot);
    if (!c) return 1;
    if (Gain < 0 || Gain >= GAINS) return 2;
    *GainValue = c->active[Gain].gain;
    *OffsetValue = c->active[Gain].offset;
    return 0;
}

short pac_i9017W_LoadDefaultSetting(short slot, short Gain, unsigned short *GainValue, short *OffsetValue, short RegistorType)
{
    card_t *c = card(slot);
    if (!c) return 1;
    if (Gain < 0 || Gain >= GAINS) return 2;
    if (RegistorType < 0 || RegistorType >= SETS) return 4;
    *GainValue = c->stored[RegistorType][Gain].gain;
    *OffsetValue = c->stored[RegistorType][Gain].offset;
    return 0;
}

short pac_i9017W_RecoverDefaultSetting(short slot, short RegistorType)
{
    int g;
    card_t *c = card(slot);
    if (!c) return 1;
    if (RegistorType < 0 || RegistorType >= SETS) return 4;
    for (g = 0; g < GAINS; g++) c->active[g] = c->stored[RegistorType][g];
    return 0;
}

short pac_i9017W_SetGainOffset_Info(short slot, short Gain, unsigned short GainValue, short offsetValue)
{
    card_t *c = card(slot);
    if (!c) return 1;
    if (Gain < 0 || Gain >= GAINS) return 2;
    c->active[Gain].gain = GainValue;
    c->active[Gain].offset = offsetValue;
    return 0;
}

static short save_date(short slot, int set, short year, short month, short day)
{
    card_t *c = card(slot);
    if (!c) return 1;
    if (year < 2000 || year > 2099 || month < 1 || month > 12 || day < 1 || day > 31) return 5;
    c->date[set][0] = year;
    c->date[set][1] = month;
    c->date[set][2] = day;
    return 0;
}

static short load_date(short slot, int set, short *year, short *month, short *day)
{
    card_t *c = card(slot);
    if (!c) return 1;
    *year = c->date[set][0];
    *month = c->date[set][1];
    *day = c->date[set][2];
    return 0;
}

short pac_i9017W_SaveUserDate(short slot, short year, short month, short day)
{
    return save_date(slot, 1, year, month, day);
}

short pac_i9017W_SaveDefaultDate(short slot, short year, short month, short day)
{
    return save_date(slot, 0, year, month, day);
}

short pac_i9017W_LoadDefaultDate(short slot, short *year, short *month, short *day)
{
    return load_date(slot, 0, year, month, day);
}

short pac_i9017W_LoadUserDate(short slot, short *year, short *month, short *day)
{
    return load_date(slot, 1, year, month, day);
}

/* Prints the EEPROM: the dates and both stored sets, one gain code a line. */
short pac_i9017W_DumpEEP(short slot)
{
    int s, g;
    card_t *c = card(slot);
    if (!c) return 1;
    for (s = 0; s < SETS; s++) {
        printf("slot %d set %d (%s) date %04d-%02d-%02d\n", slot, s, s ? "user" : "default",
               c->date[s][0], c->date[s][1], c->date[s][2]);
        for (g = 0; g < GAINS; g++)
            printf("  gain %d: gain %u offset %d\n", g, c->stored[s][g].gain, c->stored[s][g].offset);
    }
    fflush(stdout);
    return 0;
}
